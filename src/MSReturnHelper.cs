/*
 * Defines a result envelope that serialises to JSON. It carries a message, a numeric code, a
 * success flag, an optional typed payload and an error list that is created lazily.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Pelrino.CP.QR.Helper
{
    public class MSReturn<T>
    {
        /// <summary>
        /// NullValueHandling.Ignore leaves this property out of Json.NET output when it is null.
        /// Code and Success are value types and are always written.
        /// </summary>
        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public string Message { get; set; }

        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public string InternalMessage { get; set; }

        public int Code { get; set; }

        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public T Data { get; set; }

        public bool Success { get; set; }

        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public List<MSReturnError> Errors { get; set; }

        /// <summary>
        /// Creates the Errors list on first use, so Errors stays null until an error is added.
        /// </summary>
        public void AddError( string name, string message, string internalMessage = null, int code = 0, string url = null )
        {
            if ( this.Errors == null )
            {
                this.Errors = new List<MSReturnError>();
            }

            this.Errors.Add( new MSReturnError
            {
                Message         = message,
                InternalMessage = internalMessage,
                Name            = name,
                Code            = code,
                Url             = url
            } );
        }

        /// <summary>
        /// True only when at least one error was added. A null list and an empty list both mean no
        /// errors.
        /// </summary>
        public bool HasErrors()
        {
            return this.Errors != null && this.Errors.Count > 0;
        }

        public MSReturn( int code = 0 )
        {
            Code = code;
        }

        /// <summary>
        /// Copies each member into the object-typed form. Errors is copied as a reference, so both
        /// results share one list, and AddError on either one shows in both.
        /// </summary>
        public MSReturn ToBase()
        {
            return new MSReturn
            {
                Message         = this.Message,
                InternalMessage = this.InternalMessage,
                Code            = this.Code,
                Success         = this.Success,
                Errors          = this.Errors,
                Data            = this.Data
            };
        }

        /// <summary>
        /// Casts Data through object, so the cast succeeds only when the payload already is a
        /// TNewType. Otherwise it throws InvalidCastException, and null Data with a value-type
        /// TNewType also throws. Errors stays shared with the source.
        /// </summary>
        public MSReturn<TNewType> ToGeneric<TNewType>()
        {
            return new MSReturn<TNewType>
            {
                Message         = this.Message,
                InternalMessage = this.InternalMessage,
                Code            = this.Code,
                Success         = this.Success,
                Errors          = this.Errors,
                Data            = (TNewType) (object) Data
            };
        }
    }

    /// <summary>
    /// Non-generic form with an object payload. Its constructor sets Code to 0.
    /// </summary>
    public class MSReturn : MSReturn<object>
    {
        public MSReturn() : base( 0 )
        {
        }
    }

    public class MSReturnError
    {
        public int    Code                                                 { get; set; }
        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public string Name                                                 { get; set; }

        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public string Message                                              { get; set; }

        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public string InternalMessage                                      { get; set; }

        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public string Url                                                  { get; set; }
    }
}

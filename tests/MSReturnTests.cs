/*
 * Checks which MSReturn members reach the JSON and that its conversions carry Data and Success
 * across.
 */
using System;
using Newtonsoft.Json;
using Xunit;

namespace Pelrino.CP.QR.Helper.Tests
{
    public class MSReturnTests
    {
        [Fact]
        public void NullsAreLeftOutButCodeAndSuccessAreWritten()
        {
            // Null members are left out, but Code and Success are always written.
            Assert.Equal("{\"Code\":0,\"Success\":false}", JsonConvert.SerializeObject(new MSReturn()));

            MSReturn<int> reply = new MSReturn<int>(400);
            Assert.False(reply.HasErrors());
            reply.AddError("userId", "bad");
            Assert.True(reply.HasErrors());
            // Data is written as 0 because an int can't be null. The added error keeps the default
            // code 0.
            Assert.Equal("{\"Code\":400,\"Data\":0,\"Success\":false,\"Errors\":[{\"Code\":0,\"Name\":\"userId\",\"Message\":\"bad\"}]}", JsonConvert.SerializeObject(reply));
        }

        [Fact]
        public void ConversionsKeepSuccessAndToGenericThrowsForDataOfAnotherType()
        {
            MSReturn<object> reply = new MSReturn { Data = "text", Success = true };
            Assert.Equal("text", reply.ToGeneric<string>().Data);
            Assert.True(reply.ToGeneric<string>().Success);
            Assert.True(new MSReturn<int>(200) { Success = true }.ToBase().Success);
            // The data is a string, so asking for int data throws rather than converting.
            Assert.Throws<InvalidCastException>(() => reply.ToGeneric<int>());
        }
    }
}

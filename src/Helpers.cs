/*
 * Holds the shared settings for the QR helper: a built-in Base64 logo, the HKLM registry key that
 * options are read from, and one lookup that turns a named value under that key into a string.
 * GetQRCodeBase64String calls GetRegValue for the QR colours, the thumbnail image and the
 * grayscale flag, passing its own defaults, and uses LogoBase64 as the fallback thumbnail.
 * GetRegValue opens the key again on each call and keeps no state between calls, so callers may
 * read values in any order. A missing key, a missing or empty value and a read error all give back
 * the caller's default instead of an exception.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace Pelrino.CP.QR.Helper
{
    /// <summary>
    /// Has only static members, and with no access modifier the class is internal, so only code in
    /// this assembly can reach them.
    /// </summary>
    class Helpers
    {
        #region statics
        /// <summary>
        /// Base64 text of the image that GetQRCodeBase64String decodes with Image.FromStream,
        /// scales to 128x128 and draws over the centre of the QR code when the QRThumbnail registry
        /// value is absent or empty. Any replacement must be text that Convert.FromBase64String
        /// accepts and that decodes to an image format System.Drawing can read. Otherwise that
        /// method catches the exception, logs it and returns null.
        /// </summary>
        public static string LogoBase64 = "iVBORw0KGgoAAAANSUhEUgAAAIAAAACACAIAAABMXPacAAAABGdBTUEAALGPC/xhBQAAACBjSFJNAAB6JgAAgIQAAPoAAACA6AAAdTAAAOpgAAA6mAAAF3CculE8AAAAeGVYSWZNTQAqAAAACAAEARoABQAAAAEAAAA+ARsABQAAAAEAAABGASgAAwAAAAEAAgAAh2kABAAAAAEAAABOAAAAAAAAAEgAAAABAAAASAAAAAEAA6ABAAMAAAABAAEAAKACAAQAAAABAAAAgKADAAQAAAABAAAAgAAAAAB7ATBAAAAACXBIWXMAAAsTAAALEwEAmpwYAAACmmlUWHRYTUw6Y29tLmFkb2JlLnhtcAAAAAAAPHg6eG1wbWV0YSB4bWxuczp4PSJhZG9iZTpuczptZXRhLyIgeDp4bXB0az0iWE1QIENvcmUgNi4wLjAiPgogICA8cmRmOlJERiB4bWxuczpyZGY9Imh0dHA6Ly93d3cudzMub3JnLzE5OTkvMDIvMjItcmRmLXN5bnRheC1ucyMiPgogICAgICA8cmRmOkRlc2NyaXB0aW9uIHJkZjphYm91dD0iIgogICAgICAgICAgICB4bWxuczp0aWZmPSJodHRwOi8vbnMuYWRvYmUuY29tL3RpZmYvMS4wLyIKICAgICAgICAgICAgeG1sbnM6ZXhpZj0iaHR0cDovL25zLmFkb2JlLmNvbS9leGlmLzEuMC8iPgogICAgICAgICA8dGlmZjpYUmVzb2x1dGlvbj43MjwvdGlmZjpYUmVzb2x1dGlvbj4KICAgICAgICAgPHRpZmY6WVJlc29sdXRpb24+NzI8L3RpZmY6WVJlc29sdXRpb24+CiAgICAgICAgIDx0aWZmOlJlc29sdXRpb25Vbml0PjI8L3RpZmY6UmVzb2x1dGlvblVuaXQ+CiAgICAgICAgIDxleGlmOlBpeGVsWURpbWVuc2lvbj4zODQ8L2V4aWY6UGl4ZWxZRGltZW5zaW9uPgogICAgICAgICA8ZXhpZjpQaXhlbFhEaW1lbnNpb24+Mzg0PC9leGlmOlBpeGVsWERpbWVuc2lvbj4KICAgICAgICAgPGV4aWY6Q29sb3JTcGFjZT4xPC9leGlmOkNvbG9yU3BhY2U+CiAgICAgIDwvcmRmOkRlc2NyaXB0aW9uPgogICA8L3JkZjpSREY+CjwveDp4bXBtZXRhPgpQR1xoAAAVGElEQVR4Ae1dCVxU1f6/M3NnH2RHhkX2VUFZBMVCzQBL1Mxn6SuX/v+0cq1n+cqevvzX317pJ8sWW56a+dIoTTPrVX/DBTdIBcQUBQRFNmUThlnvnfv/3RnmMhxQ2eZe3qd7QO455/7u+S3fs28KTpw4geM4JqB/KIz+EQhoT3sQs7zBLC8wi0MIkKCFnk7F5uiEe/k5m/QCWlFau7uo3/G2T9a4ozoURRAEGB+PiYkRi8UU1WE1m/X4p6MsALncZDIVFRXReR+sTxcC3rFvAQEmBKZ83mff8ozZaQB4x6EFeAA4ND7NmgeAB4BjC3DMni8BPAAcW4Bj9nwJ4AHg2AIcs+dLAA8AxxbgmD1fAngAOLYAx+z5EsADwLEFOGbPlwAeAI4twDF7vgTwAHBsAY7Z8yWAB4BjC3DMni8BPAAcW4Bj9nwJ4AHg2AIcs+dLAA8AxxbgmD1fAngAOLYAx+z5EsAxAP9hu9JNJtJoMGp1RqPRRJpJzAznQ+BEiVAoEkrEuEIulUglYrGIY6P2hv2gBqCtTV9V01B+teZyeV1paVVDY3NZXau+VaPRmoxGgiTNGAW/sMFVKAIAJCKVQiJVKkPVQzzcXEJCfSKCvIOC1b5qd6VS1hubsEo76ADQ6w2/X76Rl3v59NnL+Veqbt1qbtLqDCYKw+msjomEAiF95glOmHTYyYxhBEbpKawFEGnIKwZUKIygpGKBq0Lu6ekSF+47JiFi9Ojw4ZH+crm048NB4BssAGjadKd/u/zDofzTp4svVNa16Y2USIDhkLOFmFSCW4wGed3O6l2MZ4VEiFE4XQUBJYFhtwiitupm0bWanT/9ppRKov29UsZEZabHJSdGqJTyLklwECHIzcuNGxUHp5Q4YG5hWXihYs/+kz8cPld8rU5HkJgYF9ksOIAiWc+/mQmSMhFykSgywPvhB0bNfCQlbkTQAHLpVVJwRiy/IJ8zAAwG0y+HC3Z8efjXM8XNWr1AikNFfqcMjhwfpM9UWX9sGtNHHekqqlMCnQI2SnhCamaSpAyEi0I2aXTk/DkT0ifFQeNtR8KG1woAB1UQQZD7D5x+b+tPuZfKTRgmkuC4ovt6GSwFtjabzRiUDJISmAUKqUCIi52kMjcF3fK2n3Gj7Uk2aUmNwUgSJq2BooQUZqnBhEIhoIIgAUGRSIQpRK0Ytff4+QPHzydHBy5bkP7oI+NwS+Fjw/w2HhwAUHSpct7Kj3UiTCQVd2VvyewUSZgxIyERCtyclMO8XIeH+wQHqkOCvf28XZ2GqFxcVS4qgAIsS9sWCgOAdFtjaGpq07RobtQ2l5ZVl1XUXCqpuV7X1KhpM0JvVQI1Gwx6OoEBH+NSMTThxy9dO7fqn5FRAbHDA2yWYenZ1QIOZ1xeVmU0m0UyCZIxwfSkiYDMPkQug37L2ISIlLGRI6IDfLxdpVLJPcVydcUC/TtRGQzGqprGixevnzhdfOLM5cLymhadnm7YxdCj6nDgh1Jo0Bkrrtb+IQAoq7wJ/UT7wRLkX7PB5CwWxw4PenRy4qTxIyPDfOHwcoeR+uQD2IIDveE38+Ekk4m4dOXGoWOF3/18tuDi9RajUSgVQwXFJEyZqas3bjJB1jz9VbIPgl6/VgtdTMjvkPWg7qaMRKCn68y0+FkzxiXEhTroyDjAGTs8EH6XL8w8V1D6zb6T3/x85lp9k0BCN/6ghRkXlF2t7oM6/fyEAwAaGjVgfBjHCoymEQHe8x8fP3vGfTBe7acmPfwcmtmkxAj4XbFk2u49x/71bU5ReS2M2UCkpsaWHiYygGRsA2CGkg4A6I2hQd7L5qbNnT3R1UXVB32gd6Q3QkeOhG8lYhGM1WBGqFfp+Pm4v7R8xsJ5aTuyjry/4+eyirryxjYzdKA6tdO9SrIvxGwDQNJ9SmLV05krlmT6DHXriciEiaitayq5VldZUV1YVl9fVa/RtLZpDfU6k4aA0S7mhONuMrFKKVWqVB4+HiNDPP0D1eGBQ4cOdbtnQ+LiolrxTOZj01M2fXggp7AUWgK6/8qiY3sglnPqgkIhSxgZek8dq6rrc/Ou5ORdOne+vOLGrZsaHQFQwLUyYCC6/2l1dDL0sMzyj/aRFC6AyQjc00kxzM8jYURQanJUclK4n6/nPTn+ll9CkVRSYvg9KQeEgO2RcJtG/+amPXv3nz7+f+vd3YbcSQeYfTuUXbj/p7xT56/W1reYIDuKRTDbbB1O9SRzWkYSlhEcTJeaSJzCvN2dkmOCZ0xOSps00svL9U6sa282TZy85sm5E1YunibrQcf3Tun0MJ7VkXDR7xXPv/J5dn5x8FAPeiqgO3e+qHznV0cP/Hq2tKbBDJNwUK0rJH2oIq0gAWBCGNbiIuBWrdXvzTm/73BBsNpt6gPx8+ZMGBUb3I0IFAV12t/e3Xsy98rm9QtCgn26oRnoqD4o2GsR9h84tXTNjiqNRqCUQSVLNwOd3dnzZZu2HPzpcGGDTi+QiYUK6QCKBXjQYEjFlBQra27dtOvQ5/typj0Yt3zRlPjYkM6CwNUZAoFc+mPe75fnrP/wjQUZaYkIwYAHe9dz6C17mPb5x3v7n1z5cbVOh0vEYAuIMUPN0Nltei/ry+9PNAnMMCkEWb8n9UznBHoUgmQhcWBxW0Dt2H/izQ27kc/oGSWSBDJcKilrbJm97IPNn/4IMQjZwAYdC0BLi2brF/9ug4ZT1M5IT5JavRHRQSpRQF/SOrGDvHJEkGYkwZ0U6DJZE6y2YTQA4GC40Gw2f/DJ9y232xwhA5OmYwHAcbFUrmQ61lAVtJlMN2+h4x1nDzd6spMRysEemhGFyZ1dED5NDa2kwUR3sSwOnhKVEnfwSoljAYDFWCd3FdT6jKpC0qTTtDJBqyfEzw2zLO4i8Q4K0p0Aggod5oGkr23TUGZ6YGF10CV1dlMqlN1Plduo+vt0LABQ8/i6OEHutooJWUtLUmXVzYjUPmr3Oy/GILQDE4Qa0U+NAlB8rVFHWia4rUxIyt/FiV4TdaRzbOogub83lHQYINEO/sJIs6Ks1hLq+BMY7D1Efu8J544P+u1TySRBwd5IMtXX6qAeZEQFYX1p4R3rHA5AQJBaCFa3OLpyFQrLr9chOgX6eni5DIE5aSTeQUFYvvF0UQUO6zQ2hrF0SWUdiNfeAkCXyYwFhzh8KOBwAKKC1falWCAWXblapdXq7Y3r6uoEe3goWHdkxZkJc1iANzIab2vTlZXXgHiMCCB2aABaSpi3A+VxOABBIWon2BfVXgnROay07vb1qgZEgeRRIQLCVlKQdwMahMIIU+Fj4kKscxtM2hWV9Vdv3WamQqFAOKvksLuLIXCQx+EA+KvdQrxdYRa6XQHoiWq0ly5WIPqkpETDqi0S6aAgLhKOHRuFJA6TJTool7Y+KFRTQUNdYAkaIRvwoMMBkCtkUSF+sBuHER3m13Jyi5mg1RMXExTm7d51kIyQ9T8ILU2ol1vCSHQS4nheMWGzPnChTGRUmL/M8dvoHA4AKJMUHyaETZwWRzdxYvz4mRK9odN42NlZef+YKFietJI57i+wGDs6ws3VyZ6FTmc4ea5UgHcsBUDHYXRcmD2Ng/xsAHDfuEhnmczWCmCw8a2kovbSpUpEpUceGi2jb853oIPEpZTg0SlJCI8LF69dvV5Hz55aHJA5y6X3j41AyBwRZAOAiFC/UD8vZlYLCkGzwfjz4QJEn5Qx0dBlghkxJH4Ag1DFRQV4p6aMQNL86df8FpiEsDmSIMP8vMLD/GwRDnyyAYBMJpmYMhw2WnXoIcF/+OUc7E7siMEwlUo2e8oYSm9HZv96IPyUwTRrarKTU6dtuVAZHszOh+k5ZgQAok5MiQaxB4LnPdJgAwAQITMjXonD2lS7g1qooKTyzLkSW0T78/FZ9/m4O3V0mZDX/QvCgrvaRTV71v1IMrl5ly+UVFl3BMMrEFKFizIzEhAyBwVZAiAhPiwy0Nu+eoG1p917chCtAvyHzpo21ty5fUZo+hw0602z0pODu4ytdn+bo7WbLoQd1JGB6nhWWmDQhSUA4PDQ1IwE2JBsLQRQ2IUyyYHs/MobtxCDLl2QAfMEA14IIPt7quSLF05G2F27XnfwSIFQRi8WgQPxoJuUOTlBcYf9wsjn/Q+yBAAIOmtaipuTnN6+YHEwEK1sbPky6xiiQ2iQ+qmZqeYuizYIWW+DkODcR++LCPdFPty5+2hVo4YZFYN4IOTj08chZI4LsgdAVKR/WnI07AG1KgM5DpZ/t3199OZNdHb6L4umhKs96CNgA+QgqRAvt5XPTUXSq61t3LHnGJP94a3ZQDw4JjoiDMUJ+XAAg+wBABZf+OQkhQC27rc7mO0qqa3/fFe2LaL9OXSo6+rlj4hs9RXytrdBYCcymF5dOh1WHZBvt+/8tbSukdmiC5RyIbboz5OYAoHQOyLIHgAg/fj7R4yNCyFN7YUAYiD3fbzz0I0b9YhuTzw2fsbEUaSu02gZoelhkDQYM1Nj586ZiNBXVt789Ktsod06BGkk7o8LT01FRwnIhwMbZBUA2Pn83FOTxdAg2pSA3Ffe0LxhywFbRPsT1sTfXPtkoKcLbKJAXvUqCJXPMJchb/19Lt5ls/vbH31X0XCbmf8HkWCwvuS/M+C/9OoVi34SswoAyDotI3FiYiRptCsEcglUxLl56PRcSLD67TVPKGDyjIGrl7rCh1LYF/PynPBQtE4/eeriF3tPdM7+pvGJ4Q+nsdT9Z1RhGwDYLfvykulKTMhkbNgLdZsg//r6LjiWzYhl9UDHadmCyWadAYnvSRBQgw8Xz02f81gqQg+MVv/v7hYzCaytr4BYSQlfem6ag04nIALYB9kGAHhPSI2ZOXm0fUcTTggdLSx978Pv7SWz+v9n1ePzHkoieo8BqTXMfjB+/erZXdN898MDR8+XwUEl5hW0E9PT4x+YMJKJYc3DAQDQx1izcqbfECdmjyLkQ6FCsnHbj8dO/I5oLpHg7/7j6fSESAIa5Pb8ipB0EyT0xvGjwja/tajr4bJfcy5s2PpvYMckRlJmX5Vy7co/sdn5YYTmAADgHRrss2pxpkAPNxC0O1gLbCKIFX/bXlPbZItrf8IJju0fLkuKCCK0PcKAMBjjg/w+37zU0wPdgw03T6xcu/02SXYsPQITnWnls1MiWJn7RFSDIDcAAOOFC9IzxkTTO9FsDjoqBRU1L7y6FW5CscW1P+GgZNZnK1JjQok2A4MZQgNBeAUFJSFo2NefPR8Y0GnTA7yFa1ZeWL2tsLwWt1t5h+7AhITwRQvQKYquiTsohjMAYAP+xtfm+agUTEUEGsLZ1a+zz736xu6uVoZdJF9ve2H6uBGkrnsM4BN4lZ4YuX/niyEhasRe8Hb1G7v3HM4X2Xf8zWZvhfzddfOVbM38IFLRKi9cuFDtraZPjrPuPD2dvVyU3/9yDk60WGtk+CvA8ZNnSzwU0qQE9KSKSimbOjmxvrrpTFE5hrcf2bBKDUMLs9b01NSxW99b7OXp3FWVzR8ffO2jA9DvZKp+GmO9aePqPz+c4fA96F3lgRjoYNfW1nIJAAgROyKwsbbxVH6p0NYnoQ2EC3NOXPD3GBIbE4yILpGIoavurpCeyi3Wmgg4OQME8P9SqwTCdctnrF87t9tZzJ27Dr345i4TnLSxW3Yn2wzPzExd89IsTtpeEHtQAADKpyRHnz59BQ5JM0uyEAn7Q7KPFA7zco7pcpsJjF3hsplx8WHnz5ZV3Wwym8hRw9T/3Lho/pyJ9jvAGOR2ZWUveW1Hq4A+5sREQkM9Pjbks3cXwzw5E8myZ1AAADpLpeIHxkUdyS6obtJYczREQlbVU9Qv2flqF6dRXbaQAEGAv9efpo7RNeuTogO2vr8kJjqgW/Nt++KXpeu+gOlm3G6PLZz1i1a7Z336QtfpuW4TcVCkFQC2T0neSZmzBWVTntpYp2mDWSCGhqQomYlc9dz0v/9lpvWiLObVPT1wFmrdO3vf2vKdQQw7r+3yPkl6SuR7PnshdWzkPRNxKIH1kB5nvSBEt4RRITvfec5LKrGffQPDgfnWvb9v6UuftrRqkU/uEmxt1S558ZN1H+wzotY3e4rxne8s4tz6jPCDBQAQKG1i7I53nvWS4HAdX4d8AoFIIflo79Fp8zZcKq5k4u/iuVJyY9qCDVu+PQY9TvtWF5L1FIu2b3wmI53tGbe7SDuIAAApJ6cnfrFpiYdUDtU0IzRUH7hcevR8Sdrj63fsymYWNRkCe0/Wt8cfnLP+SH6JSC7tqHcshwM9xGKw/pSHku3pOfcPLgDAHBlp8Vlbloe6uxCdx8NwyLJar/2vV7fNW/L+1Qr0iAd8WFVV/+yKj+a/+HFlSxtcw9TJ+ibCR6n6cvPywWZ9EJvjcUC3GTBomFfG+JgzeZev1zbBhn3GlHR9gosKi69/90MuHGcdERVgvaPVaCL+lXVk0Yuf/PxbMSaX2Hc3LcNj4+hg76xPVowbg+6I7pY7a5GDqxfUVW2YlVv2ytZ9h89hsk5VOVDSsxd6U1KY/xuvzob7Wtdu+OZYwVUK7p6zHYa1pgbDY7hSZcq42C1vP+3ni54I68qR5ZjB1Qvqqrza2/Wrz55/ffEMFUXBWNdKQOdo6GDqTS4KqW+gJ30lLiVwlimUcJjUBAc8OhY74US4jDS/sjBz7/aVg9D6jL4dixJM1ODxwPrU6lWzEhJD//r6l4VwnRVcbkWag9xdp01PmP9Ex30PqffFwMzEzq8OHzxaWNnQAtUU3MQVqfbcsObJzIdHDx51upVksAzEuhWOiayra177dtaNqvpZmckPpSXAvhXmlb2nsurW9z/k7TuYGxQ49LWXZ/v4oPtQ7Ik597N9XQ1rCkPjxmz1YY1pHxgN9jagDypZP/mPsD6j3aAbBzCS/UE8PAAcA80DwAPAsQU4Zs+XAB4Aji3AMXu+BPAAcGwBjtnzJYAHgGMLcMyeLwE8ABxbgGP2fAngAeDYAhyz50sADwDHFuCYPV8CeAA4tgDH7PkSwAPAsQU4Zs+XAB4Aji3AMXu+BPAAcGwBjtnzJYAHgGMLcMyeLwE8ABxbgGP2dAng6qw+x6pzzd5qdhzueIF90iCM3ekSrkX7A/AH69NmpzAcTv8UFRXBZVTwA/8vL/zAO3i0B6F8WC6qol9YHUKABC30HcR9+hz4dKSApI8E+52+gFaUZncX9Tve9ptdJ/Najl79P/YPRAvqyb66AAAAAElFTkSuQmCC"; 
        /// <summary>
        /// Subkey of HKEY_LOCAL_MACHINE that holds every setting GetRegValue reads. The braces are
        /// literal characters of the key name, not a format placeholder, because the string goes
        /// straight to OpenSubKey. In a 32-bit process on 64-bit Windows, the SOFTWARE branch is
        /// resolved through the 32-bit registry view.
        /// </summary>
        public const string RegistryBasePath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Authentication\Credential Providers\{0133CABD-42B6-4216-BC32-0000000003F0}";
        #endregion

        #region methods
        /// <summary>
        /// Returns the value called name under RegistryBasePath as text, or defaultValue when none
        /// is found. A null defaultValue is allowed and is passed back to the caller in every
        /// fallback case, so callers that pass no default must handle null.
        /// </summary>
        public static string GetRegValue(string name, string defaultValue = null)
        {
            try
            {
                // OpenSubKey without a writable flag opens the key read-only, and the using block
                // closes the handle on every return path, including the early ones.
                using (RegistryKey prefsKey = Registry.LocalMachine.OpenSubKey(Helpers.RegistryBasePath))
                {
                    // A null key means the subkey does not exist, and this is treated as not
                    // configured rather than as an error.
                    if (prefsKey == null)
                    {
                        return defaultValue;
                    }

                    // GetValue returns null when the named value is absent. Without options, it
                    // also expands environment references in REG_EXPAND_SZ data.
                    object value = prefsKey.GetValue(name);
                    if (value == null)
                    {
                        return defaultValue;
                    }

                    // Formatting with {0} turns any registry type into text: a REG_SZ comes back
                    // unchanged and a REG_DWORD of 1 becomes "1".
                    string result = string.Format("{0}", value);
                    // An empty string stored in the registry counts as unset, so a blank
                    // QRForegroundColor value still yields the caller's default of "#000000".
                    return string.IsNullOrEmpty(result) ? defaultValue : result;
                }
            }
            catch (Exception)
            {
                // Any exception while opening or reading the key, such as a SecurityException,
                // shows a modal message box. The box blocks this thread until OK is pressed, and
                // then execution falls through to the default.
                System.Windows.Forms.MessageBox.Show($"Unable to read {name} from registry.", "Registry Error", System.Windows.Forms.MessageBoxButtons.OK);
            }
            // Reached only after the catch block, because every path inside the try returns, so
            // the caller still gets a fallback value after the error is reported.
            return defaultValue;
        }

        #endregion
    }
}

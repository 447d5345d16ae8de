using System.Collections.Generic;
using EvneTec.ForgingFighters.ErrorHandling;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// Error.GetError: a number outside ErrorCode falls back to the unknown error; an enum value has no fallback.
    /// </summary>
    public class ErrorRuleTests : World
    {
        [Theory]
        [InlineData(5, ErrorCode.INVALID_NAME, "That name can't be right.", false)]
        [InlineData(42, ErrorCode.UNKNOW_ERROR, "Unknown error.", true)]
        public void NumberFallsBackToUnknownError(int code, ErrorCode expected, string message, bool showCode)
        {
            var error = Error.GetError(code);

            Assert.Equal(expected, error.Code);
            Assert.Equal(message, error.Message);
            Assert.Equal(showCode, error.ShowCode);
        }

        [Fact]
        public void UndefinedEnumValueThrows()
        {
            Assert.Throws<KeyNotFoundException>(() => Error.GetError((ErrorCode)42));
        }
    }
}

using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Entry;
using Xunit;

namespace TellMeMore.Tests.Entry
{
    public class EntryTests
    {
        [Fact]
        public void ActivationIsRefusedAndNoKeyPasses()
        {
            var error = Assert.Throws<TellMeMoreEntryException>(() => ServiceMethods.ActivateLicense(
                "ABCDE-12345", new Collection<byte> { 1 }, new Collection<byte> { 2 }, 1, "user@127.0.0.1", "TellMeMore"));

            Assert.Equal(TellMeMoreEntryErrorType.CannotActivateLicense, error.ErrorCode);
            Assert.False(ServiceMethods.IsActivationKeyValid("ANY-ACTIVATION-KEY"));
            Assert.False(ServiceMethods.IsActivationValidForLicense("ABCDE-12345", "ANY-ACTIVATION-KEY"));
        }
    }
}

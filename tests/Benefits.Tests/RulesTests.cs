using Benefits.Core;
using Benefits.Core.RemoteScanner;
using BenefitsInterop;
using Xunit;

namespace Benefits.Tests
{
    public class RulesTests
    {
        static IMAlert Alert(ulong productStatus, ulong driverStatus)
        {
            IMAlert alert = new IMAlert();
            alert.ProductStatus = productStatus;
            alert.DriverStatus = driverStatus;
            return alert;
        }

        [Fact]
        public void IMAlertHealthState()
        {
            Assert.Equal(IMAlert.IMState.Healthy, Alert(0, 0).ImHealthState);
            // Any DriverStatus bit alone makes the state Error.
            Assert.Equal(IMAlert.IMState.Error, Alert(0, 0x100).ImHealthState);
            Assert.Equal(IMAlert.IMState.Warning, Alert(IMAlert.PRD_STATUS_MEM_LOW, 0).ImHealthState);
            // When flags of both severities are set, Error wins over Warning.
            Assert.Equal(IMAlert.IMState.Error, Alert(IMAlert.PRD_STATUS_MEM_LOW | IMAlert.PRD_STATUS_GEN_REBOOT, 0).ImHealthState);
            Assert.Equal(IMAlert.IMState.Error, Alert(IMAlert.PRD_STATUS_TCE_INIT, 0).ImHealthState);
            Assert.Equal("", Alert(IMAlert.PRD_STATUS_MEM_LOW, 0).Description);
        }

        [Fact]
        public void IMAlertMessageNamesTheFirstProblem()
        {
            Assert.Equal("Healthy", Alert(0, 0).Message);
            // Only the first problem is named: the reboot message wins over the TCE_LOAD flag set
            // with it.
            Assert.Equal("Error. A system reboot is pending to complete the product installation.",
                Alert(IMAlert.PRD_STATUS_GEN_REBOOT | IMAlert.PRD_STATUS_TCE_LOAD, 0).Message);
            Assert.Equal("Please Note: Available memory is low; the memory cache is limited.",
                Alert(IMAlert.PRD_STATUS_MEM_LOW, 0).Message);
            Assert.Equal("Error. IntelliMemory Storage Filter Driver Problem - Driver is not running.",
                Alert(0, 0x200).Message);
        }

        [Fact]
        public void ErrorTranslatorGivesTheCodesText()
        {
            string unreachable = ErrorTranslator.GetErrorMessage((uint)CTBDTErrors.CT_ERROR_HOST_UNREACHABLE);

            Assert.Equal("Network location cannot be reached", unreachable);
            // The int overload returns the same text as the uint one for the same code.
            Assert.Equal(unreachable, CTBDTWrapper.GetErrorMessage(unchecked((int)CTBDTErrors.CT_ERROR_HOST_UNREACHABLE)));
            // Codes with no text give an empty string, not null.
            Assert.Equal("", ErrorTranslator.GetErrorMessage(0));
            Assert.Equal("", ErrorTranslator.GetErrorMessage(0x8000018A));
        }

        [Fact]
        public void UnescapeXMLReplacesEachEntityOnce()
        {
            // Unescaping is a single pass: "&amp;lt;" becomes "&lt;", not "<".
            Assert.Equal("<a & \"b\"> &lt;", IxtaNex.XmlHelper.UnescapeXML("&lt;a &amp; &quot;b&quot;&gt; &amp;lt;"));
        }

        [Fact]
        public void FormatNumbersGroupsDigitsAndPicksTheUnit()
        {
            // Results keep three significant digits: 16.0, 512, 1.50, 0.00.
            Assert.Equal("1,234,567", FormatNumbers.format3DigitsNumber(1234567));
            // With a second argument of 2 the input is read in MB: 16384 MB = 16.0 GB, while 512
            // stays in MB.
            Assert.Equal("16.0 GB", FormatNumbers.format3DigitsBytes(16384, 2));
            Assert.Equal("512 MB", FormatNumbers.format3DigitsBytes(512, 2));
            Assert.Equal("1.50 KB", FormatNumbers.format3DigitsBytes(1536));
            Assert.Equal("0.00 B", FormatNumbers.format3DigitsBytes(0));
        }
    }
}

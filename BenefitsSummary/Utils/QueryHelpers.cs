/*
 * Parses small XML status strings and writes the results into the static properties of
 * ProductInfoHelper. Each method loads its string into a new XmlDocument and picks elements with
 * descendant XPath queries. It then reads each element's "value" attribute through XmlHelper and
 * returns 0, or Errors.ERROR_INVALID_FORMAT if anything throws. ProductInfoHelper's version,
 * license and install values only hold parsed data after the matching method has run.
 */
using Benefits.Core.RemoteScanner;
using IxtaNex;
using System.Xml;

namespace BenefitsSummary.Utils
{
    public class QueryHelpers
    {

        /// <summary>
        /// Returns 0 on success and ERROR_INVALID_FORMAT on any exception. Fields set before the
        /// failure keep their new values; later ones keep their old values.
        /// </summary>
        public static int ParseVersionInfo(string versionXML)
        {
            int hr = 0;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the input are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(versionXML);
                // The double slash matches Major at any depth below any Version element;
                // SelectSingleNode takes the first match in document order.
                XmlNode xmlMajor = xmlDoc.SelectSingleNode("//Version//Major");
                ProductInfoHelper.VerMajor = XmlHelper.GetXmlInt32Attribute(xmlMajor, "value");

                XmlNode xmlMinor = xmlDoc.SelectSingleNode("//Version//Minor");
                ProductInfoHelper.VerMinor = XmlHelper.GetXmlInt32Attribute(xmlMinor, "value");

                XmlNode xmlBuild = xmlDoc.SelectSingleNode("//Version//Build");
                ProductInfoHelper.VerBuild = XmlHelper.GetXmlInt32Attribute(xmlBuild, "value");

                XmlNode xmlRevision = xmlDoc.SelectSingleNode("//Version//Revision");
                ProductInfoHelper.VerRevision = XmlHelper.GetXmlInt32Attribute(xmlRevision, "value");

            }
            catch (System.Exception)
            {
                // Any failure, from malformed XML to a bad attribute value, is reported with this
                // one code.
                hr = Errors.ERROR_INVALID_FORMAT;
            }

            return hr;
        }

        /// <summary>
        /// Uses the same return convention as ParseVersionInfo, with ERROR_INVALID_FORMAT on any
        /// failure.
        /// </summary>
        public static int ParseLicenseInfo(string licenseXML)
        {
            int hr = 0;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(licenseXML);
                XmlNode xmlEdition = xmlDoc.SelectSingleNode("//License//Edition");
                ProductInfoHelper.Edition =  XmlHelper.GetXmlAttribute(xmlEdition, "value");

                XmlNode xmlType = xmlDoc.SelectSingleNode("//License//Type");
                ProductInfoHelper.LicType = XmlHelper.GetXmlAttribute(xmlType, "value");

                XmlNode daysRemainingXML = xmlDoc.SelectSingleNode("//License//DaysRemaining");
                ProductInfoHelper.DaysRemaining = XmlHelper.GetXmlInt32Attribute(daysRemainingXML, "value");
            }
            catch (System.Exception)
            {
                hr = Errors.ERROR_INVALID_FORMAT;
            }

            return hr;
        }

        /// <summary>
        /// Sets InstallDate, RebootRequired and BAPhase, using the same 0 or ERROR_INVALID_FORMAT
        /// return convention as the other parsers.
        /// </summary>
        public static int ParseInstallInfo(string InstallInfoXML)
        {
            int hr = 0;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(InstallInfoXML);

                XmlNode xmlInstallTime = xmlDoc.SelectSingleNode("//Install//InstallTime");

                // The install time is kept as the raw attribute text, without parsing it into a
                // date.
                ProductInfoHelper.InstallDate = XmlHelper.GetXmlAttribute(xmlInstallTime, "value");

                XmlNode xmlRebootRequired = xmlDoc.SelectSingleNode("//Install//RebootRequired");
                int rebootNeeded = XmlHelper.GetXmlInt32Attribute(xmlRebootRequired, "value");
                // Any positive value means a reboot is needed, e.g. 1 gives true; 0 or a negative
                // value gives false.
                ProductInfoHelper.RebootRequired = rebootNeeded > 0;

                XmlNode xmlBAStatus = xmlDoc.SelectSingleNode("//Install//BAPhase");
                // The raw phase number is stored; ProductInfoHelper.IsPausedByBA decides which
                // phases count as paused.
                ProductInfoHelper.BAPhase = XmlHelper.GetXmlInt32Attribute(xmlBAStatus, "value");

            }
            catch (System.Exception)
            {
                hr = Errors.ERROR_INVALID_FORMAT;
            }

            return hr;
        }

    }

}

/*
 * Reads typed values from XmlNode objects and writes simple elements. The Value methods read the
 * text of the first child of a child element named tagName. Most Attribute methods read a named
 * attribute of the node itself, while GetXmlInt64Attribute and GetXmlInt64AttributeHex read the
 * first attribute of a named child element. Most numbers are parsed with en-US culture, so "1.5"
 * means one and a half on any machine. Apart from GetXmlStringValue, each reader catches every
 * exception and returns its default, so a missing node and a malformed value give the same result.
 */
using System;
using System.Text;
using System.Xml;
using System.Globalization;

namespace IxtaNex
{
    /// <summary>
    /// All members are static and share no state.
    /// </summary>
    public class XmlHelper
    {
        #region Get tag value functions
        /// <summary>
        /// Returns "" when the element is missing or has no children. The catch rethrows, so a null
        /// node raises to the caller. If the first child is an element rather than text, its Value
        /// is null and null is returned; for example &lt;Name&gt;&lt;b/&gt;&lt;/Name&gt; gives
        /// null.
        /// </summary>
        public static String GetXmlStringValue(XmlNode node, String tagName)
        {
            String tagValue = "";
            try
            {
                if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                {
                    tagValue = node[tagName].ChildNodes[0].Value;
                }
            }
            catch
            {
                throw;
            }
            return tagValue;
        }

        /// <summary>
        /// Parsing allows surrounding whitespace and a sign, so " 42 " gives 42 and "-7" gives -7.
        /// Text such as "4.2", or a value beyond Int32 such as 3000000000, throws and 0 is
        /// returned.
        /// </summary>
        public static int GetXmlIntValue(XmlNode node, String tagName)
        {
            int tagValue = 0;
            try
            {
                if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                {
                    tagValue = Int32.Parse(node[tagName].ChildNodes[0].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {
              
            }
            return tagValue;
        }

        /// <summary>
        /// A negative value such as "-1" overflows UInt32 and 0 is returned.
        /// </summary>
        public static uint GetXmlUIntValue(XmlNode node, String tagName)
        {
            uint tagValue = 0;
            try
            {
                if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                {
                    tagValue = UInt32.Parse(node[tagName].ChildNodes[0].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {
            }
            return tagValue;
        }

        // used for 32 bit errorcode
        public static int GetXmlInt32Value(XmlNode node, String tagName)
        {
            // Defaults to -1 and also accepts a null node, so a missing node or tag reads as -1
            // rather than 0; only text that parses to -1 looks the same.
            int tagValue = -1;
            try
            {
                if (node != null)
                {
                    if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                    {
                        tagValue = Int32.Parse(node[tagName].ChildNodes[0].Value, new CultureInfo("en-us"));
                    }
                }
            }
            catch (Exception)
            {

            }
            return tagValue;
        }

        /// <summary>
        /// Same behavior as GetXmlUIntValue.
        /// </summary>
        public static uint GetXmlUInt32Value(XmlNode node, String tagName)
        {
            uint tagValue = 0;
            try
            {
                if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                {
                    tagValue = UInt32.Parse(node[tagName].ChildNodes[0].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {
            }
            return tagValue;
        }

        // 64 bits unsigned int
        public static ulong GetXmlUInt64Value(XmlNode node, String tagName)
        {
            // Reads up to 18446744073709551615; a negative or larger value gives 0.
            ulong tagValue = 0x0;
            try
            {
                if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                {
                    tagValue = UInt64.Parse(node[tagName].ChildNodes[0].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {
            }
            return tagValue;
        }


        // used for 64 bit errorcode
        public static long GetXmlInt64Value(XmlNode node, String tagName)
        {
            // Returns 0 when absent, unlike GetXmlLongValue, which parses the same way but returns
            // -1.
            long tagValue = 0;
            try
            {
                if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                {
                    tagValue = Int64.Parse(node[tagName].ChildNodes[0].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {

            }
            return tagValue;
        }

        /// <summary>
        /// Text is read as hexadecimal with or without a lowercase 0x prefix: "0x1F" and "1F" both
        /// give 31, and "FFFFFFFFFFFFFFFF" gives -1. A missing element makes node[tagName] null, so
        /// the access throws and the catch returns 0. "0X1F" keeps its prefix, fails to parse and
        /// also gives 0.
        /// </summary>
        public static long GetXmlInt64ValueHex(XmlNode node, String tagName)
        {
            long tagValue = 0;
            try
            {
                if (node[tagName].ChildNodes[0] != null)
                {
                    if (node[tagName].ChildNodes[0].Value.StartsWith("0x"))
                    {
                        tagValue = Int64.Parse(node[tagName].ChildNodes[0].Value.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier,
                                               new CultureInfo("en-us"));
                    }
                    else
                    {
                        tagValue = Int64.Parse(node[tagName].ChildNodes[0].Value, System.Globalization.NumberStyles.AllowHexSpecifier,
                                               new CultureInfo("en-us"));
                    }
                }
            }
            catch (Exception)
            {

            }
            return tagValue;
        }

        public static long GetXmlInt64Attribute(XmlNode node, String tagName)
        {
            // Reads the first attribute of the child element named tagName, whatever that
            // attribute is called: for <Size bytes="512"/> and tagName Size the result is 512.
            long tagValue = 0;
            try
            {
                if (node[tagName] != null && node[tagName].Attributes[0] != null)
                {
                    tagValue = Int64.Parse(node[tagName].Attributes[0].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {

            }
            return tagValue;
        }

        /// <summary>
        /// Same lookup as GetXmlInt64Attribute, with the hex rules of GetXmlInt64ValueHex:
        /// &lt;Flags v="0x10"/&gt; gives 16.
        /// </summary>
        public static long GetXmlInt64AttributeHex(XmlNode node, String tagName)
        {
            long tagValue = 0;
            try
            {
                if (node[tagName] != null && node[tagName].Attributes[0] != null)
                {
                    if (node[tagName].Attributes[0].Value.StartsWith("0x"))
                    {
                        tagValue = Int64.Parse(node[tagName].Attributes[0].Value.Substring(2), 
                                                System.Globalization.NumberStyles.AllowHexSpecifier, new CultureInfo("en-us"));
                    }
                    else
                    {
                        tagValue = Int64.Parse(node[tagName].Attributes[0].Value, System.Globalization.NumberStyles.AllowHexSpecifier,
                                               new CultureInfo("en-us"));
                    }
                }
            }
            catch (Exception)
            {

            }
            return tagValue;
        }

        public static String GetXmlAttribute(XmlNode node, string attribName)
        {
            // Reads a named attribute of the node itself, and a missing attribute gives "". A null
            // node, or one without an attribute collection, throws inside and also gives "".
            String string_val = "";
            try
            {
                if (node.Attributes[attribName] != null)
                {
                    string_val = node.Attributes[attribName].Value;
                }
            }
            catch (Exception)
            {
            }
            return string_val;
        }


        // used for getting 32 bit return code
        public static int GetXmlInt32Attribute(XmlNode node, string attribName)
        {
            // A missing attribute gives 0, not -1 as GetXmlInt32Value does, so a Status attribute
            // read this way reads as 0 when absent.
            int int_val = 0;
            try
            {
                if (node.Attributes[attribName] != null)
                {
                    int_val = Int32.Parse(node.Attributes[attribName].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {

            }
            return int_val;
        }

        public static uint GetXmlUInt32Attribute(XmlNode node, string attribName)
        {
            // Text such as "-5" or "abc" gives 0.
            uint uint_val = 0;
            try
            {
                if (node.Attributes[attribName] != null)
                {
                    uint_val = UInt32.Parse(node.Attributes[attribName].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {

            }
            return uint_val;
        }

        // 64 bits unsigned int
        public static ulong GetXmlUInt64Attribute(XmlNode node, string attribName)
        {
            // A negative or non-numeric value gives 0.
            ulong uint_val = 0x0;
            try
            {
                if (node.Attributes[attribName] != null)
                {
                    uint_val = UInt64.Parse(node.Attributes[attribName].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {

            }
            return uint_val;
        }

        public static bool GetXmlBoolAttribute(XmlNode node, string attribName)
        {
            // Parses with the current culture, unlike the other readers. Any value above 0 is
            // true: "1" or "5" give true, "0" or "-2" give false, and "true" fails to parse and
            // gives false.
            bool boolval = false;
            int ival = 0;
            try
            {
                if (node.Attributes[attribName] != null)
                {
                    ival = Int32.Parse(node.Attributes[attribName].Value);
                    boolval = ival > 0;
                }
            }
            catch (Exception)
            {
            }
            return boolval;
        }

        public static float GetXmlFloatValue(XmlNode node, String tagName)
        {
            // Parsing allows a decimal point, an exponent and thousands separators under en-US
            // rules, so "1.5" gives 1.5 and "1,5" gives 15.
            float floatval = 0x0;
            try
            {
                if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                {
                    floatval = float.Parse(node[tagName].ChildNodes[0].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {

            }
            return floatval;
        }

        public static double GetXmlDoubleValue(XmlNode node, String tagName)
        {
            // Same rules as GetXmlFloatValue, with double precision; "2.5E3" gives 2500.
            double doubleval = 0x0;
            try
            {
                if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                {
                    doubleval = double.Parse(node[tagName].ChildNodes[0].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {

            }
            return doubleval;
        }

        public static bool GetXmlBoolValue(XmlNode node, String tagName)
        {
            // Same rule of above 0 as GetXmlBoolAttribute, but with en-US parsing: "1" gives true,
            // while "0" or a missing tag gives false.
            bool boolval = false;
            int ival = 0;
            try
            {
                if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                {
                    ival = Int32.Parse(node[tagName].ChildNodes[0].Value, new CultureInfo("en-us"));
                    if (ival > 0)
                    {
                        boolval = true;
                    }
                }
            }
            catch (Exception)
            {

            }
            return boolval;
        }

        public static long GetXmlLongValue(XmlNode node, String tagName)
        {
            // Returns -1 when the tag is missing or unparsable, so callers can tell absence from
            // 0.
            long longval = -1;
            try
            {
                if (node[tagName] != null && node[tagName].ChildNodes[0] != null)
                {
                    longval = Int64.Parse(node[tagName].ChildNodes[0].Value, new CultureInfo("en-us"));
                }
            }
            catch (Exception)
            {

            }
            return longval;
        }

        public static string BuildNodeString(string nodeName, object NodeValue)
        {
            // Writes <nodeName>value</nodeName>. A bool becomes 1 or 0, which GetXmlBoolValue
            // reads back; any other value uses ToString, so ("Count", 5) gives <Count>5</Count>. A
            // null value throws at GetType and is not caught.
            StringBuilder xmlstr = new StringBuilder();
            xmlstr.Append("<");
            xmlstr.Append(nodeName);
            xmlstr.Append(">");

            if (NodeValue.GetType() == true.GetType())
            {
                if ((bool)NodeValue == true) xmlstr.Append("1");   // allow more flexibility. Dunno how bool will be represented in xml
                else xmlstr.Append("0");
            }
            else
                xmlstr.Append(NodeValue.ToString());
            xmlstr.Append("</");
            xmlstr.Append(nodeName);
            xmlstr.Append(">");

            return xmlstr.ToString();
        }
        #endregion

        public static string UnescapeXML(string input)
        {
            // Null or empty input is returned unchanged. Only the five predefined entities are
            // replaced, and numeric character references are left as they are. The ampersand goes
            // last, so an escaped entity such as "&amp;lt;" becomes the text "&lt;".
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }
            return input
                .Replace("&lt;", "<")
                .Replace("&gt;", ">")
                .Replace("&quot;", "\"")
                .Replace("&apos;", "'")
                .Replace("&amp;", "&");
        }
    }
}

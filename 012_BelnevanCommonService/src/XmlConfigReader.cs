/*
 * Turns an XML document, read from a file path or from a caller's stream, into an instance of the
 * type argument using XmlSerializer. Both overloads follow the same steps: open an XmlTextReader
 * with external resolution turned off, deserialize, rethrow any failure unchanged, and close the
 * reader in finally.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Belnevan.CommonService
{
    public static class XmlConfigReader
    {
        public static T Load<T>(string xmlFilePath)
        {
            T oResult = default(T);
            XmlTextReader oReader = null;
            try
            {
                oReader = new XmlTextReader(xmlFilePath);
                // A null resolver stops the reader from fetching external DTDs or entities that
                // the document references.
                oReader.XmlResolver = null;
                XmlSerializer oSerializer = new XmlSerializer(typeof(T));
                oResult = (T)oSerializer.Deserialize(oReader);
            }
            catch
            {
                // Rethrowing with a bare throw keeps the original stack trace for errors from
                // opening or parsing.
                throw;
            }
            finally
            {
                if (oReader != null)
                {
                    oReader.Close();
                    oReader = null;
                }
            }
            return oResult;
        }

        public static T Load<T>(System.IO.Stream oSteam)
        {
            T oResult = default(T);
            XmlTextReader oReader = null;
            try
            {
                oReader = new XmlTextReader(oSteam);
                // External resolution is turned off here for the same reason as in the path
                // overload.
                oReader.XmlResolver = null;
                XmlSerializer oSerializer = new XmlSerializer(typeof(T));
                oResult = (T)oSerializer.Deserialize(oReader);
                oReader.Close();
            }
            catch
            {
                throw;
            }
            finally
            {
                if (oReader != null)
                {
                    oReader.Close();
                    oReader = null;
                }
            }
            return oResult;
        }

    }
}

/*
 * Converts objects of type T, and lists of them, to and from XML text with the .NET XmlSerializer.
 * Each instance builds two serializers, one for T and one for List<T> with T as an extra known
 * type. The single-object and list methods each use their own serializer, so text written by one
 * pair must be read back by the same pair.
 */
#region Using
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Eventos;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Eventos.Inutilizacao;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe400.Xsd400;
#endregion

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls
{
    public class XmlSerializer<T>
    {
        #region Properties.

        private readonly XmlSerializer _serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// The list serializer works on List&lt;T&gt;, which is why SerializeList copies its input
        /// into a new List&lt;T&gt; before writing.
        /// </summary>
        private readonly XmlSerializer _listSerializer = new XmlSerializer(typeof(List<T>), new[] { typeof(T) });
        #endregion

        #region Serialization.

        public string Serialize(T myobject)
        {
            string xmlValue = null;

            // A null object yields null rather than an empty document.
            if (myobject != null)
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                    {
                        xmlTextWriter.Formatting = Formatting.Indented;
                        _serializer.Serialize(xmlTextWriter, myobject);
                        // Rewinding lets the reader return all the written indented text from the
                        // start of the stream.
                        memoryStream.Seek(0, SeekOrigin.Begin);

                        using (StreamReader streamReader = new StreamReader(memoryStream, Encoding.UTF8))
                        {
                            xmlValue = streamReader.ReadToEnd();

                            xmlTextWriter.Close();
                            streamReader.Close();
                        }
                    }
                }
            }

            return xmlValue;
        }

        public T Deserialize(string xml)
        {
            try
            {
                T obj;
                // Null or empty text returns default(T), null for reference types, instead of
                // throwing. Malformed XML makes the serializer throw, and that exception is
                // rethrown unchanged.
                if (!string.IsNullOrEmpty(xml))
                {
                    using (StringReader stringReader = new StringReader(xml))
                    {
                        obj = (T)_serializer.Deserialize(stringReader);
                    }

                    return obj;
                }

                return default(T);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region List from/to XML

        public string SerializeList(IList<T> obj)
        {
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    List<T> list = new List<T>();
                    // Copying into a List<T> lets any IList<T> be passed, and a null list makes
                    // InsertRange throw ArgumentNullException.
                    list.InsertRange(0, obj);
                    _listSerializer.Serialize(memoryStream, list);
                    memoryStream.Position = 0;
                    // The bytes are parsed into an XmlDocument so that the result can be returned
                    // as its markup string.
                    xmlDoc.Load(memoryStream);
                    return xmlDoc.InnerXml;
                }
            }
            catch
            {
                throw;
            }
        }

        public IList<T> DeSerializeList(string serializedData)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(serializedData)))
            {
                // The deserialized object is a List<T> cast to IList<T>, and null text makes the
                // StringReader constructor throw.
                return (IList<T>)_listSerializer.Deserialize(reader);
            }
        }
        #endregion
    }
}

/*
 * Recognises and loads fiscal XML text by trying each XmlTypeEnum document type except None in
 * turn. Each check builds an instance through XmlFactory, assigns the text and asks whether it is
 * valid, and the first type that accepts it decides the answer. Rejected files are handed to
 * FileService to be moved aside.
 */
#region Using
using System;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.FiscalPrinter;
using GaldeZa.Tipos.Log;
#endregion

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls
{
    public class XmlProcService
    {
        #region Properties.

        readonly FileService _fileService = new FileService();

        public static readonly ILog Log = LogFactory.GetLog<XmlProcService>();

        #endregion

        #region Methods.

        /// <summary>
        /// Returns true at the first type that accepts the text and false when none do, trying
        /// types in enum value order.
        /// </summary>
        public bool IsXmlSuported(string xmlString, string fileName)
        {
            foreach (XmlTypeEnum value in Enum.GetValues(typeof(XmlTypeEnum)))
            {
                if (value != XmlTypeEnum.None)
                {
                    IXml ixml = XmlFactory.CreateBy(value);
                    ixml.XmlString = xmlString;
                    if (ixml.IsValidXml())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Methods.

        /// <summary>
        /// Moves the named file through FileService only when no type accepts the text, and returns
        /// the check result either way.
        /// </summary>
        public bool CheckIfXmlIsValid(string xmlString, string fileName)
        {
            bool result = IsXmlSuported(xmlString, fileName);
            if (!result)
            {
                _fileService.MoveToNotValidXml(fileName);
            }

            return result;
        }

        /// <summary>
        /// Each tag is appended after a comma and a space, so tags A and B give ", A, B" with a
        /// leading separator.
        /// </summary>
        public string GetAllRootTags()
        {
            string rootTags = string.Empty;

            foreach (XmlTypeEnum value in Enum.GetValues(typeof(XmlTypeEnum)))
            {
                if (value != XmlTypeEnum.None)
                {
                    IXml ixml = XmlFactory.CreateBy(value);

                    rootTags = $"{rootTags}, {ixml.RootTag}";
                }
            }

            return rootTags;
        }

        /// <summary>
        /// Deserializes with the first accepting type and returns that instance, or null when no
        /// type accepts the text.
        /// </summary>
        public IXml GetXml(string xmlString)
        {
            foreach (XmlTypeEnum value in Enum.GetValues(typeof(XmlTypeEnum)))
            {
                if (value != XmlTypeEnum.None)
                {
                    IXml ixml = XmlFactory.CreateBy(value);
                    ixml.XmlString = xmlString;
                    if (ixml.IsValidXml())
                    {
                        ixml.Deserializer();

                        return ixml;
                    }
                }
            }

            return null;
        }
        #endregion
    }
}

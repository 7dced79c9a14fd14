/*
 * Helpers for building the declaration: classifying a group of movements, choosing the bookkeeping
 * type code, resolving an item's activity code from the store's service items, and serializing an
 * object to compact XML.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Settings
{
    public static class ExtensoesDesNovaLimaMg
    {
        /// <summary>
        /// Sums the values over the group and returns "R" when the retained total is above zero,
        /// "I" when both ISS and retained totals are zero, and "T" otherwise. For example, ISS 50
        /// with nothing retained gives "T", ISS 0 with nothing retained gives "I", and ISS 50 with
        /// 5 ISS retained gives "R". The "I" check cannot override "R" because it needs the
        /// retained total to be zero.
        /// </summary>
        public static string TipoLancamento(System.Linq.IGrouping<object, Movimento> mov)
        {
            var valorIss = mov.Sum(c => c.ValorIss);
            var valorIssRetido = mov.Sum(c => c.ValorIssRetido);
            var valorPisRetido = mov.Sum(c => c.ValorPisRetido);
            var valorCofinsRetido = mov.Sum(c => c.ValorCofinsRetido);
            var valorRetido = valorIssRetido + valorPisRetido + valorCofinsRetido;
            string tipoLacamento = "T";

            if (valorRetido > 0)
            {
                tipoLacamento = "R";
            }
            if (valorIss == 0 && valorRetido == 0)
            {
                tipoLacamento = "I";
            }

            return tipoLacamento;
        }

        public static string TipoEscrituracao(string codigoobra)
        {
            // Any non-empty work code gives "C"; null or empty gives "N".
            if (!string.IsNullOrEmpty(codigoobra))
                return "C";

            return "N";
        }

        public static string ObterCodigoDeAtividadeDaDecleracaoDeServico(string itemCode, IDesNovaLimaMgStore desNovaLimaStore)
        {
            // Needs ItensServico filled, for example by LoadMovimento; if several items share a
            // code, the first match wins.
            var itemServico = desNovaLimaStore.ItensServico
                .Where(item => item.Codigo == itemCode)
                .FirstOrDefault();

            // An unknown code gives null rather than an empty string.
            if (itemServico == null)
                return null;

            return itemServico.CodigoDeAtividadeDaDecleracaoDeServico.SomenteNumeros();
        }

        public static string GetXmlByObject<T>(this T objeto)
        {
            XElement xml;

            XmlSerializer ser = new XmlSerializer(typeof(T));
            using (MemoryStream mem = new MemoryStream())
            using (TextReader textReader = new StreamReader(mem, Encoding.UTF8))
            {
                ser.Serialize(mem, objeto);
                // Rewinds the stream so the reader starts at the serialized text instead of at its
                // end.
                mem.Position = 0;
                xml = XElement.Load(textReader);
                // Removes only the root element's xsd and xsi namespace declarations, which
                // XmlSerializer adds, so the output root carries neither.
                xml.Attributes().Where(x => x.Name.LocalName.Equals("xsd") || x.Name.LocalName.Equals("xsi"))
                    .Remove();
            }

            // The result has no indentation or line breaks.
            return XElement.Parse(xml.ToString()).ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
        }
    }
}

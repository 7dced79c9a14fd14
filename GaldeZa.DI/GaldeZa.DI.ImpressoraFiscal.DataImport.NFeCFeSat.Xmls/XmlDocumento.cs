using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls
{
    /// <summary>
    /// O que os documentos inteiros (NF-e 3.10 e 4.00, eventos de cancelamento e inutilização, CF-e SAT e o seu
    /// cancelamento, cancelamento do CF-e ECF) têm em comum: o XML carregado sem erro, o elemento do leiaute lido
    /// na sua classe e o que o documento não traz (sem destinatário, sem itens, sem pagamentos), em branco.
    /// </summary>
    public abstract class XmlDocumento : IXml
    {
        private static readonly ConcurrentDictionary<Tuple<Type, string, string>, XmlSerializer> Serializadores =
            new ConcurrentDictionary<Tuple<Type, string, string>, XmlSerializer>();

        public abstract XmlTypeEnum XmlType { get; }
        public string XmlString { get; set; }
        public abstract string RootTag { get; }
        public abstract bool IsValidXml();
        public abstract void Deserializer();

        public abstract string ChNFe { get; }
        public virtual string ChCanc => ChNFe;
        public abstract string Nf { get; }
        public abstract DateTime DhEmi { get; }
        public virtual string TpAmb => "1";
        public abstract string Stat { get; }
        public virtual string DestCnpj => string.Empty;
        public virtual string DestCpf => string.Empty;
        public virtual string DestName => string.Empty;
        public virtual string InfCpl => string.Empty;
        public virtual decimal vDescSubtot => 0M;
        public virtual decimal vAcresSubtot => 0M;
        public abstract string NSerieEquipamento { get; }
        public abstract string SeriesStr { get; }
        public virtual int ContadorReducaoZ => 0;
        public abstract int Model { get; }
        public virtual int ModFrete => 0;
        public virtual IXmlDet[] Det => new IXmlDet[0];
        public abstract string EmitterCnpj { get; }
        public virtual IXmlPag[] Pag => new IXmlPag[0];

        /// <summary>O XML do documento, ou nulo quando o texto não é XML.</summary>
        protected XmlDocument Carregar()
        {
            if (string.IsNullOrWhiteSpace(XmlString))
                return null;
            try
            {
                var documento = new XmlDocument();
                documento.LoadXml(XmlString);
                return documento;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>Os elementos com esse nome, em qualquer namespace.</summary>
        protected static XmlElement[] Elementos(XmlDocument documento, string nome) =>
            documento?.GetElementsByTagName("*").OfType<XmlElement>().Where(e => e.LocalName == nome).ToArray() ?? new XmlElement[0];

        /// <summary>O texto do primeiro filho do elemento com esse nome.</summary>
        protected static string Filho(XmlElement elemento, string nome) =>
            elemento?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == nome)?.InnerText;

        /// <summary>O elemento lido na classe do leiaute, com o nome e o namespace que ele tem no XML.</summary>
        protected static T Ler<T>(XmlElement elemento) where T : class
        {
            if (elemento == null)
                return null;
            var serializador = Serializadores.GetOrAdd(Tuple.Create(typeof(T), elemento.LocalName, elemento.NamespaceURI),
                chave => new XmlSerializer(chave.Item1, new XmlRootAttribute(chave.Item2) { Namespace = chave.Item3 }));
            return (T)serializador.Deserialize(new XmlNodeReader(elemento));
        }

        /// <summary>Data e hora no formato do XML (com ou sem fuso), como o emitente as escreveu.</summary>
        protected static DateTime Data(string valor) =>
            DateTimeOffset.TryParse(valor, CultureInfo.InvariantCulture, DateTimeStyles.None, out var data) ? data.DateTime : default(DateTime);

        /// <summary>Data (aaaammdd) e hora (hhmmss) do CF-e.</summary>
        protected static DateTime Data(string data, string hora) =>
            DateTime.TryParseExact(data + (hora ?? string.Empty).PadRight(6, '0'), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var valor) ? valor : default(DateTime);

        /// <summary>Um trecho numérico da chave de acesso, sem os zeros à esquerda.</summary>
        protected static string DaChave(string chave, int inicio, int tamanho) =>
            chave != null && chave.Length >= inicio + tamanho && long.TryParse(chave.Substring(inicio, tamanho), out var numero) ? numero.ToString() : string.Empty;

        protected static int Inteiro(string valor) => int.TryParse(valor, out var numero) ? numero : 0;
    }
}

using System.Data;
using System.Linq;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;

namespace Obberel.DI.B1.Version
{
    /// <summary>
    /// A versão do SAP Business One: a da empresa da conexão (CINF.Version, 920050 = 9.2 PL05), que diz se a DI API
    /// ainda pede o servidor de licenças, e a de um documento (VersionNum, "9.20.150.10"), que diz se ele aceita o
    /// documento de cancelamento.
    /// </summary>
    public static class SboVersion
    {
        private const int Sap92Pl05 = 920050;

        public static bool EqualOrMoreThenSap92Pl05() =>
            Connection.Instance.ConnectionParameter.CompanyDb.GetAll<CompanyVersion>().Select(c => c.Version).DefaultIfEmpty().Max() >= Sap92Pl05;

        /// <summary>Se a empresa usa várias filiais (OADM.MltpBrnchs).</summary>
        public static bool IsMultFilialEnabled(string companyDb) => B1Helper.GetAdministration(companyDb).MltpBrnchs == eYesNo.Y;

        public static bool WasCreatedInSap9(string companyDb, eDocumentObjectType docType, int docEntry)
        {
            var documento = new Document(companyDb, docType) { DocEntry = docEntry };
            return documento.GetByKey() && int.TryParse(documento.VersionNum?.Split('.')[0], out var versao) && versao >= 9;
        }
    }

    /// <summary>A versão do SAP Business One da empresa (tabela CINF).</summary>
    public class CompanyVersion : TableAdapter
    {
        private readonly TableAdapterField m_Version = new TableAdapterField("Version", "Versão", DbType.Int32);

        public CompanyVersion() : base("CINF", false) { }

        public int Version => m_Version.GetInt32();
    }
}

/*
 * Adds the "Nota Modelo 22" Crystal layout to an entity's company database when no layout with
 * that name exists there, and deletes it when one does. Both public methods load the entity and
 * look up the layout code by document name through a ReportData query. An empty code means the
 * layout is absent. The company is registered with SboCompanyService before its connection is read
 * from the indexer.
 */
using Obberel.DI;
using Obberel.DI.B1.Reports;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sbo;

namespace GaldeZa.DI.FiscalRepotsFormats
{
    public partial class CrystalReportsService
    {
        private const string LayoutNameNfModel22 = "Nota Modelo 22";

        public void AddOrUpdateModel22(int entityId)
        {
            var entity = DBTaxOne.GetByKey<Entidade>(entityId, "Entidade");

            // The layout is added only when the name lookup returns no code, so repeated calls
            // never insert a second copy.
            if (string.IsNullOrWhiteSpace(GetLayoutCode(entity, LayoutNameNfModel22)))
            {
                AddReport(entity, "028_NF_Model22.rpt");
            }
        }

        public void DelModel22IfExists(int entitityId)
        {

            var entity = DBTaxOne.GetByKey<Entidade>(entitityId, "Entidade");

            var layoutCode = GetLayoutCode(entity, LayoutNameNfModel22);

            if (!string.IsNullOrWhiteSpace(layoutCode))
            {
                // The company must be registered here before the indexer below is read by
                // CompanyDb.
                SboCompanyService.Instance.AddCompany(entity);

                DelReportIfExists(SboCompanyService.Instance[entity.CompanyDb], layoutCode);
            }
        }

        private string GetLayoutCode(Entidade entity, string layoutName)
        {

            var reports = new ReportData(entity.CompanyDb);

            var query = new TableQuery(reports);

            query.Where.Add(new QueryParam(reports.Collumns[ReportData.FieldsName.DocName], layoutName));

            var fillCollection = reports.FillCollection<ReportData>(query);

            if (fillCollection.Count == 0)
            {
                return string.Empty;
            }

            // If several reports share the name, only the first row's DocCode is used.
            return fillCollection.FirstOrDefault().DocCode;
        }

        private void AddReport(Entidade entity, string reportName)
        {
            SboCompanyService.Instance.AddCompany(entity);

            var companyConnection = SboCompanyService.Instance[entity.CompanyDb];

            // The report file is fetched by its file name and handed, with the company connection,
            // to the overload that takes a connection and a stream.
            var reportStream = FiscalReportsHelper.GetFile(reportName);

            AddReport(companyConnection, reportStream);
        }
    }
}

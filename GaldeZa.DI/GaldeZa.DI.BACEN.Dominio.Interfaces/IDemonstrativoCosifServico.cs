/*
 * Looks up DemonstrativoCosif records by their own id or by entity, saves them, and stores
 * accounts read from spreadsheet tables.
 */
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.BACEN.Dominio.Interfaces
{
    public interface IDemonstrativoCosifServico
    {
        DemonstrativoCosif ObterDemonstrativoPor(int demonstrativoId);

        IEnumerable<DemonstrativoCosif> ObterDemonstrativosPor(int entidadeId);

        void SalvarDemonstrativo(DemonstrativoCosif demonstrativo);

        /// <summary>
        /// Takes raw tables, such as those from
        /// IExcelServiceDemonstrativoCosif.ImportarPlanilhaAsync, together with the target
        /// demonstrativo and the statement kind the rows belong to.
        /// </summary>
        void SalvarContasDemonstrativoPorPlanilha(IEnumerable<DataTable> tabelas, DemonstrativoCosif demonstrativo, TipoDemonstrativoCosifEnum tipoDemonstrativo);
    }
}

/*
 * Writes GIA ST record A2 from the movements whose CFOP is in CfopsRessarcimento and whose
 * ValorIcmsSt is positive. Movements sharing state, note number, series, issue date and DocLanc
 * become one line. That line carries the state registration chosen by UF and the group's summed
 * ICMS-ST, and is written through AppendLine.
 */
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.GIA.GiaSt
{
    public class AnexoII : RegistroGiaSt, IRegistroMovimentoGia
    {
        private readonly IGiaStStore _giaStStore;

        /// <summary>
        /// "A2" is the record code handed to RegistroGiaSt. AddFields fixes the output order of the
        /// five fields.
        /// </summary>
        public AnexoII(IGiaStStore giaStStore) : base("A2")
        {
            _giaStStore = giaStStore;
            AddFields();
        }

        public static string[] CfopsRessarcimento = new string[] {
            "1603"
            , "2603"
            , "5603"
            , "6603" };

        private readonly NumericoGiaSp _numeroNfe = new NumericoGiaSp("NumeroNfe", 13);
        private readonly AlphaGiaSp _serie = new AlphaGiaSp("Serie", 3);
        private readonly AlphaGiaSp _iscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 14);
        private readonly NumericoDataGiaSp _dataEmissao = new NumericoDataGiaSp("Data", true, 8);
        private readonly NumericoGiaSp _valorIcmsStRessarcimento = new NumericoGiaSp("valoIcmsSt", 15, true, true, 2);

        /// <summary>
        /// Adiciona os campos
        /// </summary>
        private void AddFields()
        {
            this.AddField(_numeroNfe);
            this.AddField(_serie);
            this.AddField(_iscricaoEstadual);
            this.AddField(_dataEmissao);
            this.AddField(_valorIcmsStRessarcimento);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Because DocLanc is in the key but never written, two groups can yield lines with
            // identical visible content.
            foreach (var movimento in movimentos
                .SomenteComCfops(CfopsRessarcimento)
                .Where(c => c.ValorIcmsSt > 0)
                .GroupBy(c => new
                {
                    c.Estado,
                    c.Serial,
                    c.SeriesStr,
                    c.DocDoc,
                    c.DocLanc
                }))
            {
                // When several substitute registrations match the entity and UF, SingleOrDefault
                // throws. When none match, a blank EntidadeSubstitutoTributario is used instead.
                var substitutoTributario = _giaStStore.Entidade.SubstitutoTributarios.SingleOrDefault(v => v.Entidade == _giaStStore.Entidade.ID && v.UF == movimento.Key.Estado) ?? new EntidadeSubstitutoTributario();

                // The entity's own registration is used for its home UF, and the substitute
                // registration for any other state.
                this._iscricaoEstadual.Value = _giaStStore.Entidade.UF == movimento.Key.Estado ? _giaStStore.Entidade.IE.NoSimbols() : substitutoTributario.IE.NoSimbols();
                this._numeroNfe.Value = movimento.Key.Serial;

                this._serie.Value = movimento.Key.SeriesStr;
                this._dataEmissao.Value = movimento.Key.DocDoc;
                // The group total is used, so three movements of 1.00 each with the same key give
                // 3.00.
                this._valorIcmsStRessarcimento.Value = movimento.Sum(c => c.ValorIcmsSt);

                // Every group rewrites all five shared field objects before appending, so no value
                // carries over from the previous line.
                this.AppendLine(stringBuilder);
            }
        }

    }
}

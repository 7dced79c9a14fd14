/*
 * Writes GIA ST record A1. Movements with a CFOP in CfopsDevolucao and a positive ValorIcmsSt are
 * grouped by document. Each group fills the five fields (note number, series, state registration,
 * issue date and summed ICMS-ST) before AppendLine writes one line. The registration comes from
 * the entity held in the injected IGiaStStore.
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
    public class AnexoI : RegistroGiaSt, IRegistroMovimentoGia
    {
        private readonly IGiaStStore _giaStStore;
        /// <summary>
        /// "A1" is the record code handed to RegistroGiaSt, and the fields are registered once here
        /// in output order.
        /// </summary>
        public AnexoI(IGiaStStore giaStStore) : base("A1")
        {
            _giaStStore = giaStStore;
            AddFields();
        }

        public static string[] CfopsDevolucao = { "1207", "1410", "1411", "1414", "1415", "1660", "1661", "1662",
            "2207", "2410", "2411", "2414", "2415", "2660", "2661", "2662"
        };

        private readonly NumericoGiaSp _numeroNfe = new NumericoGiaSp("NumeroNfe", 13);
        private readonly AlphaGiaSp _serie = new AlphaGiaSp("Serie", 3);
        private readonly AlphaGiaSp _iscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 14);
        private readonly NumericoDataGiaSp _dataEmissao = new NumericoDataGiaSp("Data", true, 8);
        private readonly NumericoGiaSp _valorIcmsStDevolucao = new NumericoGiaSp("valoIcmsSt", 15, true, true, 2);

        /// <summary>
        /// Adiciona os campos
        /// </summary>
        private void AddFields()
        {
            this.AddField(_numeroNfe);
            this.AddField(_serie);
            this.AddField(_iscricaoEstadual);
            this.AddField(_dataEmissao);
            this.AddField(_valorIcmsStDevolucao);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // DocLanc is part of the grouping key but is not written. Groups that differ only in
            // DocLanc therefore produce lines whose visible fields are identical.
            foreach (var movimento in movimentos
                .SomenteComCfops(CfopsDevolucao)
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
                // SingleOrDefault throws if the entity has more than one substitute registration
                // for the same UF. When there is none, an empty EntidadeSubstitutoTributario is
                // used.
                var substitutoTributario = _giaStStore.Entidade.SubstitutoTributarios.SingleOrDefault(v => v.Entidade == _giaStStore.Entidade.ID && v.UF == movimento.Key.Estado) ?? new EntidadeSubstitutoTributario();

                // Documents whose state matches the entity's own UF use the entity's registration.
                // Other states use the substitute registration for that UF.
                this._iscricaoEstadual.Value = _giaStStore.Entidade.UF == movimento.Key.Estado ? _giaStStore.Entidade.IE.NoSimbols() : substitutoTributario.IE.NoSimbols();
                this._numeroNfe.Value = movimento.Key.Serial;

                this._serie.Value = movimento.Key.SeriesStr;
                this._dataEmissao.Value = movimento.Key.DocDoc;
                // Values within a group are summed. For example, two movements of 10.00 and 5.50
                // with the same key give 15.50.
                this._valorIcmsStDevolucao.Value = movimento.Sum(c => c.ValorIcmsSt);

                // The field objects are reused, so each group overwrites all five values before
                // its line is appended.
                this.AppendLine(stringBuilder);
            }
        }

    }
}

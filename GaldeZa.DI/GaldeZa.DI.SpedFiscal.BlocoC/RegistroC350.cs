/*
 * Writes one C350 line per outgoing document when the SPED Fiscal profile is A, then passes that
 * document's movements to the child records in RegistroFilhos. Movements are filtered by model,
 * situation and direction. They are then grouped by series, sub-series, number, date, customer CPF
 * and CNPJ, account and source document. Each group's merchandise, total, discount, PIS and COFINS
 * values are summed. The field objects are instance state, overwritten for each group before
 * AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC350 : Registro, IRegistroMovimentoPai
    {
        private static readonly string[] ModelosRegistroC350 = { "02" };
        private static readonly string[] SituacoesRegistroC350 = { "00" };

        private readonly IFiscalStore _fiscalStore;

        private readonly Campos.Alpha _serie = new Campos.Alpha("SER", 3, false);
        private readonly Campos.Alpha _subSerie = new Campos.Alpha("SUB_SER", 3, false);
        private readonly Campos.Numerico _numDoc = new Campos.Numerico("NUM_DOC", 6, true, false, 0);
        private readonly Campos.NumericoData _data = new Campos.NumericoData("DT_DOC", true);
        private readonly Campos.NumericoCodigoIdentificacao _cnpj = new Campos.NumericoCodigoIdentificacao("CNPJ_CPF", 14, true);
        private readonly Campos.Numerico _valorMercadoria = new Campos.Numerico("VL_MERC", 18, false, false, 2);
        private readonly Campos.Numerico _valorContabil = new Campos.Numerico("VL_DOC", 18, false, false, 2);
        private readonly Campos.Numerico _valorDesconto = new Campos.Numerico("VL_DESC", 18, false, false, 2);
        private readonly Campos.Numerico _valorPis = new Campos.Numerico("VL_PIS", 18, false, false, 2);
        private readonly Campos.Numerico _valorCofins = new Campos.Numerico("VL_COFINS", 18, false, false, 2);
        private readonly Campos.Alpha _codConta = new Campos.Alpha("COD_CTA", 30, false);

        public RegistroC350(IFiscalStore fiscalStore) : base("C350")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numDoc);
            AddField(_data);
            AddField(_cnpj);
            AddField(_valorMercadoria);
            AddField(_valorContabil);
            AddField(_valorDesconto);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_codConta);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Profiles other than A write nothing, either here or in the child records.
            if (_fiscalStore.PerfilSpedFiscalEnum != PerfilSpedFiscalEnum.perfilA)
            {
                return;
            }

            // Every key member must match for movements to share a group. So movements of one
            // document with, say, different account codes split into two C350 lines with the same
            // number.
            foreach (var movimentoC350 in ObterMovimentosRegistroC350()
                .ToList()
                .GroupBy(c => new { c.SeriesStr, c.SubStr, c.Serial, c.DocLanc, c.Cpf, c.Cnpj, c.AccountCode, c.ObjType, c.DocEntry }))
            {
                _serie.Value = movimentoC350.Key.SeriesStr;
                _subSerie.Value = movimentoC350.Key.SubStr;
                _numDoc.Value = movimentoC350.Key.Serial;
                _data.Value = movimentoC350.Key.DocLanc;
                // CNPJ is preferred, and CPF is used only when IsEmpty reports Cnpj as empty. For
                // example, a key with an empty Cnpj and a CPF value writes the CPF.
                _cnpj.Value = movimentoC350.Key.Cnpj.IsEmpty() ? movimentoC350.Key.Cpf : movimentoC350.Key.Cnpj;
                // Example: ValorMercadoria 80.00 and 20.00 in one group give VL_MERC 100.00.
                _valorMercadoria.Value = movimentoC350.Sum(c => c.ValorMercadoria);
                _valorContabil.Value = movimentoC350.Sum(c => c.ValorContabil);
                _valorDesconto.Value = movimentoC350.Sum(c => c.DescontoTotalLinha);
                _valorPis.Value = movimentoC350.Sum(c => c.ValorPis);
                _valorCofins.Value = movimentoC350.Sum(c => c.ValorCofins);
                _codConta.Value = movimentoC350.Key.AccountCode;

                AppendLine(stringBuilder);

                // Children receive the same group right after the parent line is written.
                RegistroFilhos.Append(stringBuilder, movimentoC350);
            }
        }

        /// <summary>
        /// Keeps only the store's movements that match the model and situation lists and are
        /// outgoing. The ToList call in Append evaluates this once.
        /// </summary>
        private IEnumerable<Movimento> ObterMovimentosRegistroC350()
        {
            return _fiscalStore.Movimentos
                .SomenteModelos(ModelosRegistroC350)
                .SomenteSituacoes(SituacoesRegistroC350)
                .SomenteSaidas();
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}

/*
 * Builds C800 lines from the fiscal store's outgoing movements whose model is in
 * ModelosRegistroC800 and that are valid for the layout version, and writes nothing for profiles B
 * and C. Movements are grouped by document key, and each group gives one line whose amounts are
 * sums over the group. Groups with situation 02 or 03 get a line with only the key fields. From
 * layout v017 on, groups with situation 04 or 05 get no line. After each full line, the group is
 * handed to AppendFilhos.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;
using VersaoLayoutArquivoEnum = GaldeZa.DI.SpedFiscal.VersaoLayoutEnum;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC800 : Registro, IRegistroEstabelecimento
    {
        private readonly Alpha _codModelo = new Alpha("COD_MOD", 2, false, true, null);
        private readonly Alpha _codSituacao = new Alpha("COD_SIT", 2, false, false, null);
        private readonly Numerico _numCupom = new Numerico("NUM_CFE", 6, true, false, 0);
        private readonly NumericoData _dataEmissao = new NumericoData("DT_DOC", true);
        private readonly Numerico _valorTotalCupom = new Numerico("VL_CFE", 18, false, false, 2);
        private readonly Numerico _valorTotalPis = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Numerico _valorTotalCofins = new Numerico("VL_COFINS", 18, false, false, 2);
        private readonly Alpha _cnpj = new Alpha("CNPJ_CPF", 14, false, false, null);
        private readonly Alpha _numSerieSat = new Alpha("NR_SAT", 9, false, false, null);
        private readonly Alpha _chaveCupom = new Alpha("CHV_CFE", 44, false, false, null);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);
        private readonly Numerico _valorMercadoria = new Numerico("VL_MERC", 18, false, false, 2);
        private readonly Numerico _valorOutrasDa = new Numerico("VL_OUT_DA", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Numerico _valorPisSt = new Numerico("VL_PIS_ST", 18, false, false, 2);
        private readonly Numerico _valorCofinsSt = new Numerico("VL_COFINS_ST", 18, false, false, 2);

        private readonly IFiscalStore _fiscalStore;

        /// <summary>
        /// The model codes that feed this record, passed to SomenteModelos.
        /// </summary>
        private static readonly string[] ModelosRegistroC800 = { "59" };

        public RegistroC800(IFiscalStore fiscalStore) : base("C800")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_codModelo);
            AddField(_codSituacao);
            AddField(_numCupom);
            AddField(_dataEmissao);
            AddField(_valorTotalCupom);
            AddField(_valorTotalPis);
            AddField(_valorTotalCofins);
            AddField(_cnpj);
            AddField(_numSerieSat);
            AddField(_chaveCupom);
            AddField(_valorDesconto);
            AddField(_valorMercadoria);
            AddField(_valorOutrasDa);
            AddField(_valorIcms);
            AddField(_valorPisSt);
            AddField(_valorCofinsSt);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Profiles B and C produce no C800 lines at all.
            if (_fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilB
                || _fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilC)
                return;

            var movimentosSaida = _fiscalStore.Movimentos.SomenteSaidas();
            var movimentosModelos = movimentosSaida.SomenteModelos(ModelosRegistroC800)
                                                   .SomenteMovimentosValidosAPartirDoLayout(_fiscalStore.VersaoLayoutEnum)
                                                   .ToList();

            // Every part of the key must match for movements to share a line, so two movements
            // with the same Serial but a different DocEntry or ChaveNfe give two C800 lines.
            var movimentosAgrupados = movimentosModelos.GroupBy(c => new
            {
                c.Situacao,
                c.Serial,
                c.NumeroSerieEquipamento,
                c.DocLanc,
                c.ChaveNfe,
                c.Model,
                c.Cnpj,
                c.Cpf,
                c.DocEntry
            });

            foreach (var movimentoAgrupado in movimentosAgrupados)
            {
                // These five key fields are set before the skip checks, so a skipped group leaves
                // them holding its values until the next group overwrites them.
                _codModelo.Value = movimentoAgrupado.Key.Model;
                _codSituacao.Value = movimentoAgrupado.Key.Situacao;
                _numCupom.Value = movimentoAgrupado.Key.Serial;
                _numSerieSat.Value = movimentoAgrupado.Key.NumeroSerieEquipamento;
                _chaveCupom.Value = movimentoAgrupado.Key.ChaveNfe;

                // From v017 on, situations 04 and 05 write nothing, not even a reduced line, and
                // get no child records.
                if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutArquivoEnum.v017 && (movimentoAgrupado.Key.Situacao == "05" || movimentoAgrupado.Key.Situacao == "04"))
                {
                    continue;
                }

                // Situations 02 and 03 write only the key fields. Every other field is set to null
                // so that values from an earlier group don't carry into this line, and no children
                // follow.
                if (movimentoAgrupado.Key.Situacao == "03" || movimentoAgrupado.Key.Situacao == "02")
                {
                    _dataEmissao.Value = null;
                    _valorTotalCupom.Value = null;
                    _valorTotalPis.Value = null;
                    _valorTotalCofins.Value = null;
                    _cnpj.Value = null;
                    _valorDesconto.Value = null;
                    _valorMercadoria.Value = null;
                    _valorOutrasDa.Value = null;
                    _valorIcms.Value = null;
                    _valorPisSt.Value = null;
                    _valorCofinsSt.Value = null;

                    AppendLine(stringBuilder);
                    continue;
                }

                _dataEmissao.Value = movimentoAgrupado.Key.DocLanc;
                // Each total is a sum over the group's movements; for example, ValorContabil
                // values of 10.00 and 5.50 give a VL_CFE of 15.50.
                _valorTotalCupom.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
                _valorTotalPis.Value = movimentoAgrupado.Sum(c => c.ValorPis);
                _valorTotalCofins.Value = movimentoAgrupado.Sum(c => c.ValorCofins);

                // CNPJ_CPF is filled only before v017. It takes the digits of the CNPJ when
                // present, and the digits of the CPF when the CNPJ is null or empty.
                if (_fiscalStore.VersaoLayoutEnum < VersaoLayoutArquivoEnum.v017)
                    _cnpj.Value = string.IsNullOrEmpty(movimentoAgrupado.Key.Cnpj) ? movimentoAgrupado.Key.Cpf.OnlyNumbers() : movimentoAgrupado.Key.Cnpj.OnlyNumbers();

                _valorDesconto.Value = movimentoAgrupado.Sum(c => c.DescontoTotalLinha);
                _valorMercadoria.Value = movimentoAgrupado.Sum(c => c.ValorMercadoria);
                _valorOutrasDa.Value = movimentoAgrupado.Sum(c => c.ValorOutrasDa);
                _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
                _valorPisSt.Value = movimentoAgrupado.Sum(c => c.ValorPisSt);
                _valorCofinsSt.Value = movimentoAgrupado.Sum(c => c.ValorCofinsSt);

                AppendLine(stringBuilder);
                // Children receive the whole group, so they see the same movements whose sums
                // built this line.
                AppendFilhos(stringBuilder, movimentoAgrupado);
            }
        }

        /// <summary>
        /// Writes nothing; C800 output comes from the params overload.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }
    }
}

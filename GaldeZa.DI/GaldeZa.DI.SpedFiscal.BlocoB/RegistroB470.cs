/*
 * Produces the single B470 ISS apuração line. Append chooses a path from the SpedFiscalSetting
 * flag. The Decreto DF path writes every field as zero. AppendApuracao totals service-item Bloco B
 * movements split into exits and entries, then subtracts ISS deduction adjustments. Both paths
 * assign all fourteen shared field objects before one AppendLine call.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using TipoImposto = GaldeZa.DI.Impostos.ImpostoTipoEnum;

namespace GaldeZa.DI.SpedFiscal.BlocoB
{
    public class RegistroB470 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        private readonly Numerico _valorDocumento = new Numerico("VL_CONT", 18, isMandatory: false);
        private readonly Numerico _valorMaterialTerceiro = new Numerico("VL_MAT_T_MERC", 18, isMandatory: false);
        private readonly Numerico _valorMaterialProprio = new Numerico("VL_MAT_PROP", 18, isMandatory: false);
        private readonly Numerico _valorSubEmpreitada = new Numerico("VL_SUB", 18, isMandatory: false);
        private readonly Numerico _valorIssNaoTributado = new Numerico("VL_ISNT_ISS", 18, isMandatory: false);
        private readonly Numerico _valorDeducaoBC = new Numerico("VL_DED_BC", 18, isMandatory: false);

        private readonly Numerico _valorBaseISS = new Numerico("VL_BC_ISS", 18, isMandatory: false);
        private readonly Numerico _valorBaseISSRetencao = new Numerico("VL_BC_ISS_RT", 18, isMandatory: false);
        private readonly Numerico _valorIss = new Numerico("VL_ ISS", 18, isMandatory: false);
        private readonly Numerico _valorISSRetencao = new Numerico("VL_ISS_RT", 18, isMandatory: false);
        private readonly Numerico _valorDeducaoISS = new Numerico("VL_DED", 18, isMandatory: false);
        private readonly Numerico _valorIssRecolher = new Numerico("VL_ISS_REC", 18, isMandatory: false);
        private readonly Numerico _valorIssRetidoTomador = new Numerico("VL_ISS_ST", 18, isMandatory: false);
        private readonly Numerico _valorIssRecUni = new Numerico("VL_ISS_REC_UNI", 18, isMandatory: false);


        public RegistroB470(IFiscalStore fiscalStore) : base("B470")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorDocumento);
            AddField(_valorMaterialTerceiro);
            AddField(_valorMaterialProprio);
            AddField(_valorSubEmpreitada);
            AddField(_valorIssNaoTributado);
            AddField(_valorDeducaoBC);

            AddField(_valorBaseISS);
            AddField(_valorBaseISSRetencao);
            AddField(_valorIss);
            AddField(_valorISSRetencao);
            AddField(_valorDeducaoISS);
            AddField(_valorIssRecolher);
            AddField(_valorIssRetidoTomador);
            AddField(_valorIssRecUni);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Built before the branch but read only by AppendApuracao; the LINQ query is deferred,
            // so nothing is enumerated on the Decreto DF path.
            var movimentosB020 = _fiscalStore.Movimentos.SomenteModelos(BlocoB.ModelosBlocoB020).SomenteNaoCancelados();
            if (_fiscalStore.SpedFiscalSetting.BlocoBDecretoDF) // Se apura pelo DECRETO DF
            {
                AppendApuracaoDecretoDF(stringBuilder);
            }
            else
            {
                AppendApuracao(stringBuilder, movimentosB020);
            }
        }


        private void AppendApuracao(IStringBuilder stringBuilder, IEnumerable<Movimento> documentoServico)
        {
            // The inner join keeps only movements whose item matches a service item code. The
            // query is deferred and is re-run by each Sum below.
            var documentos = documentoServico.Join(_fiscalStore.ItensServico, ms => ms.Item, it => it.Codigo, (ms, it) => ms);
            var documentosSaida = documentos.SomenteSaidas();
            var documentosEntrada = documentos.SomenteEntradas();

            // The group code and the own-ISS obligation type select the deductions. Movement
            // adjustments are joined to their tax and their adjustment definition, then kept only
            // when the tax is ISS, the group is this code and the obligation is own ISS. Their
            // Valor sums to VL_DED and is subtracted from the amount to pay.
            string grupoDeducoes = "4";

            var tipoobrigacaoissproprio = (int)TipoObrigacaoISSEnum.Proprio;

            //DedudoçãoISS
            var deducaoISS = _fiscalStore.AjusteDaApuracaoMov.Join(_fiscalStore.Impostos, ajm => ajm.Imposto, i => i.ID, (ajm, i) => new { ajm, i })
                    .Join(_fiscalStore.AjusteDaApuracao, a => a.ajm.AjusteApuracao, aj => aj.ID, (a, aj) => new { a, aj })
                    .Where(a => a.a.i.Tipo == (int)TipoImposto.ISS && a.aj.Grupo == grupoDeducoes && a.a.ajm.TipoObrigacaoIssId == tipoobrigacaoissproprio)
                    .Select(a => new { a.a.ajm });


            // Accounting value, ISS base, own ISS and withheld ISS all come from exits only.
            _valorDocumento.Value = documentosSaida.Sum(c => c.ValorContabil);
            // Material, subcontract and unified amounts are not derived from movements and are
            // written as zero.
            _valorMaterialTerceiro.Value = decimal.Zero;
            _valorMaterialProprio.Value = decimal.Zero;
            _valorSubEmpreitada.Value = decimal.Zero;

            // The non-taxed amount is exit accounting value minus exit ISS base, e.g. 1000 - 700 =
            // 300. The same figure is reused as the base deduction.
            decimal valorrIssNaoTributado = documentosSaida.Sum(c => c.ValorContabil) - documentosSaida.Sum(c => c.ValorBaseIss);
            _valorIssNaoTributado.Value = valorrIssNaoTributado;
            _valorDeducaoBC.Value = _valorIssNaoTributado.Value;

            _valorBaseISS.Value = documentosSaida.Sum(c => c.ValorBaseIss);
            _valorBaseISSRetencao.Value = documentosSaida.Sum(c => c.BaseIssRetido);
            _valorIss.Value = documentosSaida.Sum(c => c.ValorIss);
            _valorISSRetencao.Value = documentosSaida.Sum(c => c.ValorIssRetido);
            _valorDeducaoISS.Value = deducaoISS.Sum(c => c.ajm.Valor);


            // The amount to pay is own ISS minus withheld ISS minus deductions, clamped at zero:
            // 500 - 120 - 400 = -20 becomes 0.
            decimal valorIssRecolher = documentosSaida.Sum(c => c.ValorIss) - documentosSaida.Sum(c => c.ValorIssRetido) - deducaoISS.Sum(c => c.ajm.Valor);
            if (valorIssRecolher < 0)
            {
                valorIssRecolher = 0;
            }
            _valorIssRecolher.Value = valorIssRecolher;
            // Taken from entries only: ISS withheld on incoming services, where the company is the
            // tomador.
            _valorIssRetidoTomador.Value = documentosEntrada.Sum(c => c.ValorIssRetido);
            _valorIssRecUni.Value = decimal.Zero;
            AppendLine(stringBuilder);
        }

        private void AppendApuracaoDecretoDF(IStringBuilder stringBuilder)
        {
            // Every field is zeroed, so the line is still emitted, with zero totals.
            _valorDocumento.Value = decimal.Zero;
            _valorMaterialTerceiro.Value = decimal.Zero;
            _valorMaterialProprio.Value = decimal.Zero;
            _valorSubEmpreitada.Value = decimal.Zero;
            _valorIssNaoTributado.Value = decimal.Zero;

            _valorDeducaoBC.Value = decimal.Zero;
            _valorBaseISS.Value = decimal.Zero;
            _valorBaseISSRetencao.Value = decimal.Zero;
            _valorIss.Value = decimal.Zero;
            _valorISSRetencao.Value = decimal.Zero;
            _valorDeducaoISS.Value = decimal.Zero;
            _valorIssRecolher.Value = decimal.Zero;
            _valorIssRetidoTomador.Value = decimal.Zero;
            _valorIssRecUni.Value = decimal.Zero;

            AppendLine(stringBuilder);
        }
    }
}

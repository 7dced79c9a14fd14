/*
 * Builds record 44 lines from the parameter object's movements. Entries whose CFOP is in the
 * interstate ST set are grouped by supplier CNPJ and ordered by CNPJ, and each group fills the
 * shared field objects and emits one line. The field objects are instance state reused across
 * groups, so every field is reassigned before each AppendLine call; otherwise values from the
 * previous supplier would carry over.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.DAC.Settings;
using System;
using System.Linq;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo44_Entradas_Interestaduais_ST_Sem_Caceal : RegistroDac
    {
        readonly IParametroDac _parametroDac;
        readonly AlphaDac _cnpjFornecedor = new("CNPJ_FORNECEDOR", 14);
        readonly NumericoDac _valorBaseCalculo = new("VL_BASE_CALCULO_ST", 14, true, true, 2);
        readonly NumericoDac _valorDoIcms = new("VL_ICMS_ST", 14, true, true, 2);
        readonly NumericoDac _valorDevolucoes = new("VL_DEVOLUCOES", 14, true, true, 2);
        readonly NumericoDac _valorIcmsDevolucao = new("VL_ICMS_DEVOLUCAO", 14, true, true, 2);
        readonly NumericoDac _valorRessarcimentos = new("VL_RESSARCIMENTOS", 14, true, true, 2);

        public Tipo44_Entradas_Interestaduais_ST_Sem_Caceal(IParametroDac parametroDac)
            : base("44")
        {
            // AddFields only touches the field objects, so calling it before _parametroDac is
            // assigned is fine. The fields are handed to the base record in the order AddFields
            // registers them.
            AddFields();
            _parametroDac = parametroDac;
        }

        private void AddFields()
        {
            AddField(_cnpjFornecedor);
            AddField(_valorBaseCalculo);
            AddField(_valorDoIcms);
            AddField(_valorDevolucoes);
            AddField(_valorIcmsDevolucao);
            AddField(_valorRessarcimentos);
        }

        public override void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, params Object[] chaveRegistroSuperior)
        {
            var parametros = _parametroDac;
            var estabelecimento = parametros.Estabelecimento;

            var movimentoList = _parametroDac.Movimentos
                .SomenteEntradas()
                .SomenteComCfops(CfopsDac.cfopsEntradasInterestadualComSTSemCaceal)
                .ToList();

            var movimentos = movimentoList
                .GroupBy(c => new { c.Cnpj })
                .OrderBy(c => c.Key.Cnpj);

            foreach (var movimento in movimentos)
            {
                if (movimento.Count() > 0)
                {
                    // The group key keeps the CNPJ exactly as stored in the movement, while the
                    // written field receives only its digits.
                    _cnpjFornecedor.Value = movimento.Key.Cnpj.SomenteNumeros();

                    _valorBaseCalculo.Value = movimento
                        .Sum(c => c.BaseIcmsSt);

                    _valorDoIcms.Value = movimento
                        .Sum(c => c.ValorIcmsSt);

                    // The devolution CFOP filter runs inside a group already limited to the
                    // interstate ST set. Only movements whose CFOP is in both sets and whose
                    // InscrEstadual is zero or null count here; for example, two such rows with
                    // BaseIcmsSt 100 and 40 give 140.
                    _valorDevolucoes.Value = movimento
                        .SomenteComCfops(CfopsDac.cfopsEntradasDevolucoesAnulacoes)
                        .Where(c => c.InscrEstadual.IsZeroOrNull())
                        .Sum(c => c.BaseIcmsSt);

                    _valorIcmsDevolucao.Value = movimento
                        .SomenteComCfops(CfopsDac.cfopsEntradasDevolucoesAnulacoes)
                        .Where(c => c.InscrEstadual.IsZeroOrNull())
                        .Sum(c => c.ValorIcmsSt);

                    // A ressarcimento needs a positive ValorIcmsSt, a state equal to the
                    // establishment's UF and no InscrEstadual, so a row with ValorIcmsSt 0 is left
                    // out even when its CFOP matches.
                    _valorRessarcimentos.Value = movimento
                        .SomenteComCfops(CfopsDac.cfopRessarcimentoIcmsSt)
                        .Where(c => c.ValorIcmsSt > 0 && c.Estado == estabelecimento.UF && c.InscrEstadual.IsZeroOrNull())
                        .Sum(c => c.ValorIcmsSt);

                    AppendLine(stringBuilder);
                }
            }
        }
    }
}

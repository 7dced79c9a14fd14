/*
 * Writes F600 lines for one establishment from withholding movements read through IContribStore.
 * The establishment overload stores the establishment and then calls the override. The override
 * queries movements by the establishment's code and merges those sharing the same withholding
 * nature, date, revenue code, revenue nature and CNPJ. It emits one line per merged group. For
 * each group the ten field objects are overwritten with that group's values before AppendLine, so
 * between calls the fields still hold the last line's values.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF600 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// Set only by the establishment overload. The override reads it, so calling the override
        /// first would dereference null.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly IContribStore _storeContrib;
        private readonly NumericoCodigoIdentificacao _indicadorNaturezaRetencaoFonte = new NumericoCodigoIdentificacao("IND_NAT_RET", 2, true);
        private readonly NumericoData _dataRetencao = new NumericoData("DT_RET", true);
        private readonly Numerico _bcRetencao = new Numerico("VL_BC_RET", 19, true, false, 4);
        private readonly Numerico _valorRetido = new Numerico("VL_RET", 19, true, false, 2);
        private readonly Alpha _codigoReceita = new Alpha("COD_REC", 4);
        private readonly Numerico _indicadorNaturezaReceita = new Numerico("IND_NAT_REC", 1, false, false, 0);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true); 
        private readonly Numerico _valorPisRetidoFonte = new Numerico("VL_RET_PIS", 19, true, false, 2);
        private readonly Numerico _valorCofinsRetidoFonte = new Numerico("VL_RET_COFINS", 19, true, false, 2);
        private readonly Numerico _indicadorCondicaoPjDeclarante = new Numerico("IND_DEC", 1, true, false, 0);

        public RegistroF600(IContribStore storeContrib) : base("F600")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_indicadorNaturezaRetencaoFonte);
            AddField(_dataRetencao);
            AddField(_bcRetencao);
            AddField(_valorRetido);
            AddField(_codigoReceita);
            AddField(_indicadorNaturezaReceita);
            AddField(_cnpj);
            AddField(_valorPisRetidoFonte);
            AddField(_valorCofinsRetidoFonte);
            AddField(_indicadorCondicaoPjDeclarante);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The anonymous-type key compares all five members by value, so rows merge only when
            // every one of them is equal. Amounts are summed, and the declarant condition takes
            // the smallest id. For example, two rows with the same key, bases 100.00 and 50.00 and
            // PIS 0.65 and 0.33, yield one line with base 150.00 and PIS 0.98.
            var movimentoAgrupado = _storeContrib.MovimentoRegistroF600(_estabelecimento.Codigo)
                .GroupBy(mov => new
                {
                    mov.NaturezaRetencaoId,
                    mov.DataRetencao,
                    mov.ReceitaId,
                    mov.NaturezaReceitaId,
                    mov.Cnpj,
                })
                .Select(groupedInfo => new PisCofinsF600
                {
                    NaturezaRetencaoId = groupedInfo.Key.NaturezaRetencaoId,
                    DataRetencao = groupedInfo.Key.DataRetencao,
                    BaseCalculo = groupedInfo.Sum(c => c.BaseCalculo),
                    ValorTotalRetido = groupedInfo.Sum(c => c.ValorTotalRetido),
                    ReceitaId = groupedInfo.Key.ReceitaId,
                    NaturezaReceitaId = groupedInfo.Key.NaturezaReceitaId,
                    Cnpj = groupedInfo.Key.Cnpj,
                    ValorPisRetido = groupedInfo.Sum(c => c.ValorPisRetido),
                    ValorCofinsRetido = groupedInfo.Sum(c => c.ValorCofinsRetido),
                    CondicaoPjDeclaranteId = groupedInfo.Min(c => c.CondicaoPjDeclaranteId),
                });

            // The grouping query is deferred and runs when this loop enumerates it. An
            // establishment with no movements writes no F600 line.
            foreach (var movimentoBloco in movimentoAgrupado)
            {
                _indicadorNaturezaRetencaoFonte.Value = movimentoBloco.NaturezaRetencaoId;
                _dataRetencao.Value = movimentoBloco.DataRetencao;
                _bcRetencao.Value = movimentoBloco.BaseCalculo;
                _valorRetido.Value =  movimentoBloco.ValorTotalRetido;
                _codigoReceita.Value = movimentoBloco.ReceitaId;
                _indicadorNaturezaReceita.Value = movimentoBloco.NaturezaReceitaId;
                _cnpj.Value = movimentoBloco.Cnpj;
                _valorPisRetidoFonte.Value = movimentoBloco.ValorPisRetido;
                _valorCofinsRetidoFonte.Value = movimentoBloco.ValorCofinsRetido;
                _indicadorCondicaoPjDeclarante.Value = movimentoBloco.CondicaoPjDeclaranteId;

                // Writes the current field values as one line. The same field objects are then
                // reused for the next group.
                AppendLine(stringBuilder);
            }
        }
    }
}

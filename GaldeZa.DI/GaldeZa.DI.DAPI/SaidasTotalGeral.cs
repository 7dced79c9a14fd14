/*
 * Turns the exit movements from an IDapiStore into DAPI lines, passing "10" to the base. It writes
 * one line per ValorFiscalSaidas value, all on line "065", with the enum value as the column. The
 * same six field objects are reused for every line: Append overwrites them with the entity's IE,
 * the period dates, the column and a summed amount, then calls AppendLine. Most amounts are sums
 * filtered by whether the ICMS CST ends with a code from a ConstantesDapi list. It implements
 * IRegistroMovimentoGia, the child type that RegistroMestre runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using static GaldeZa.DI.DAPI.SaidasTotalGeral;

namespace GaldeZa.DI.DAPI
{
    public class SaidasTotalGeral : RegistroDapi, IRegistroMovimentoGia
    {
        /// <summary>
        /// Each numeric value is written as the column code, so changing a value changes the
        /// column. For example, Outras = 10 fills the two-digit column exactly.
        /// </summary>
        public enum ValorFiscalSaidas
        {
            ValorContabil = 1,
            BaseCalculo = 2,
            ImpostoDebitado = 3,
            Isentas = 4,
            NaoTributadas = 5,
            Reduzida = 6,
            Diferidas = 7,
            Suspensas = 8,
            Substituicao = 9,
            Outras = 10
        }
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13, false, false);
        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true, 8);
        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia", true);
        private readonly NumericoCodigoIdentificacaoDmaBa _linha = new NumericoCodigoIdentificacaoDmaBa("Linha", 3, true);
        private readonly NumericoCodigoIdentificacaoDmaBa _coluna = new NumericoCodigoIdentificacaoDmaBa("Coluna", 2, true);
        /// <summary>
        /// scale: 2 gives the amount two decimal places within 15 positions.
        /// </summary>
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, scale: 2);
        public SaidasTotalGeral(IDapiStore dapiStore) : base("10")
        {
            this._dapiStore = dapiStore;
            this.AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_linha);
            AddField(_coluna);
            AddField(_valor);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // ToList builds the list once, so all ten sums read the same list instead of
            // enumerating the source again.
            var movimentos = _dapiStore.ObterMovimentosSaidas().ToList();
            // One Tipo lists all ten columns in enum order, and lines are written in this order.
            var tipos = new[]
            {
                new Tipo<ValorFiscalSaidas>(new[]
                {
                    new Detalhamento<ValorFiscalSaidas>(ValorFiscalSaidas.ValorContabil),
                    new Detalhamento<ValorFiscalSaidas>(ValorFiscalSaidas.BaseCalculo),
                    new Detalhamento<ValorFiscalSaidas>(ValorFiscalSaidas.ImpostoDebitado),
                    new Detalhamento<ValorFiscalSaidas>(ValorFiscalSaidas.Isentas),
                    new Detalhamento<ValorFiscalSaidas>(ValorFiscalSaidas.NaoTributadas),
                    new Detalhamento<ValorFiscalSaidas>(ValorFiscalSaidas.Reduzida),
                    new Detalhamento<ValorFiscalSaidas>(ValorFiscalSaidas.Diferidas),
                    new Detalhamento<ValorFiscalSaidas>(ValorFiscalSaidas.Suspensas),
                    new Detalhamento<ValorFiscalSaidas>(ValorFiscalSaidas.Substituicao),
                    new Detalhamento<ValorFiscalSaidas>(ValorFiscalSaidas.Outras)
                })
            };
            var entidade = _dapiStore.Entidade;
            var tipo = tipos.FirstOrDefault();
            if (tipo == null)
                return;

            foreach (var d in tipo.Detalhamentos)
            {
                // movimentos never changes inside the loop. An empty list returns on the first
                // pass and writes no line; otherwise all ten lines are written.
                if (movimentos.IsEmpty())
                    return;

                _inscricaoEstadual.Value = entidade.IE.NoSimbols();
                _anoMesDia.Value = _dapiStore.DataFinal;
                _diaInical.Value = _dapiStore.DataInicio;
                _linha.Value = "065";
                _coluna.Value = d.TipoValor;
                // Sums ValorIcmsOutras over movements whose CST ends with a CstDifereridas code.
                // Because matching is by suffix, a CST "051" would match a listed "51".
                var diferidas = movimentos
                    .Where(c => ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                    .Sum(c => c.ValorIcmsOutras);

                switch (d.TipoValor)
                {
                    // These three columns are unfiltered totals of accounting value, ICMS base and
                    // ICMS amount.
                    case ValorFiscalSaidas.ValorContabil:
                        _valor.Value = movimentos.Sum(c => c.ValorContabil);
                        break;
                    case ValorFiscalSaidas.BaseCalculo:
                        _valor.Value = movimentos.Sum(c => c.BaseIcms);
                        break;
                    case ValorFiscalSaidas.ImpostoDebitado:
                        _valor.Value = movimentos.Sum(c => c.ValorIcms);
                        break;
                    // The exempt, untaxed and reduced columns all sum ValorIcsmIsentas and differ
                    // only in their CST filter.
                    case ValorFiscalSaidas.Isentas:
                        _valor.Value = movimentos
                            .Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                            .Sum(c => c.ValorIcsmIsentas);
                        break;
                    // The filter is negated: it keeps movements whose CST ends with no code in
                    // CstIsencaoReducao.
                    case ValorFiscalSaidas.NaoTributadas:
                        _valor.Value = movimentos
                            .Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                            .Sum(c => c.ValorIcsmIsentas);
                        break;
                    case ValorFiscalSaidas.Reduzida:
                        _valor.Value = movimentos
                            .Where(c => ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                            .Sum(c => c.ValorIcsmIsentas);
                        break;
                    case ValorFiscalSaidas.Diferidas:
                        _valor.Value = diferidas;
                        break;
                    // Suspended and substitution amounts sum ValorIcmsOutras, as Diferidas does,
                    // using their own CST lists.
                    case ValorFiscalSaidas.Suspensas:
                        _valor.Value = movimentos
                          .Where(c => ConstantesDapi.CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                          .Sum(c => c.ValorIcmsOutras);
                        break;
                    case ValorFiscalSaidas.Substituicao:
                        _valor.Value = movimentos
                          .Where(c => ConstantesDapi.CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                          .Sum(c => c.ValorIcmsOutras);
                        break;
                    // The filter is negated: ValorIcmsOutras counts here only when the CST matches
                    // no code in CstSuspensaoDiferimentoSubstituicaoTributaria.
                    case ValorFiscalSaidas.Outras:
                        _valor.Value = movimentos
                         .Where(c => !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                         .Sum(c => c.ValorIcmsOutras);
                        break;
                }

                // The null callback means this line has no nested records. The line must be
                // written before the next pass overwrites the shared fields.
                AppendLine(stringBuilder, null);
            }
        }

        /// <summary>
        /// This overload always throws NotSupportedException, so output comes only from the
        /// store-based Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Writes GIA-TO segment "D" lines that total movements by operation indicator and by state. Append
 * fills the header fields from the shared IGiaToStore. It then groups the movements by
 * IndicadorOperacao and by the Codigo that EstadoGiaRepositorio returns for each EstadoGIASP. For
 * each group it sets the monetary fields to sums over that group and calls AppendLine. The same
 * field instances are overwritten for every group, so each line carries only the values set in its
 * own iteration. The parameterless Append override throws, so callers must use the overload that
 * takes movements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoD : RegistroGiaTo, IRegistroMovimentoGia
    {
        /// <summary>
        /// Supplies the entity, the reference period and the GIA type that every Append reads; it
        /// is injected once through the constructor.
        /// </summary>
        private readonly IGiaToStore _giaToStore;

        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9, false);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2, false);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);
        private readonly NumericoGiaSp _indicadorMovimento = new NumericoGiaSp("Entrada/Saida", 1, true, true, 0);
        private readonly NumericoGiaSp _uf = new NumericoGiaSp("UF", 2, true, true, 0);
        private readonly NumericoGiaSp _baseIcms = new NumericoGiaSp("BaseIcms", 14, true, true, 2);
        private readonly NumericoGiaSp _baseIcmsNaoContriSaida = new NumericoGiaSp("NaoContriSaida", 14, true, true, 2);
        private readonly NumericoGiaSp _isentasNaoTributadas = new NumericoGiaSp("Isentas", 14, true, true, 2);
        private readonly NumericoGiaSp _valorOutras = new NumericoGiaSp("Outras", 14, true, true, 2);
        private readonly NumericoGiaSp _valorIcmsSt = new NumericoGiaSp("IcmsSt", 14, true, true, 2);
        private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("ValorContabil", 14, true, true, 2);
        private readonly NumericoGiaSp _valorContabilNaoContriSaida = new NumericoGiaSp("ValorContNao", 14, true, true, 2);
        private readonly NumericoGiaSp _valorCredImposto = new NumericoGiaSp("ValorCredImposto", 14, true, true, 2);
        private readonly NumericoGiaSp _valorDebitoImpostoNaoContribSaida = new NumericoGiaSp("DebitoNaoContrib", 14, true, true, 2);
        private readonly AlphaGiaSp _domicilioFiscal = new AlphaGiaSp("Domicilio", 1, false);

        /// <summary>
        /// Passes "D" to the base record and registers all fields at construction, so an instance
        /// is ready for Append as soon as it is built.
        /// </summary>
        public SegmentoD(IGiaToStore giaToStore) : base("D")
        {
            _giaToStore = giaToStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_vazio);
            AddField(_peridoReferencia);
            AddField(_retificacao);
            AddField(_indicadorMovimento);
            AddField(_uf);
            AddField(_baseIcms);
            AddField(_baseIcmsNaoContriSaida);
            AddField(_isentasNaoTributadas);
            AddField(_valorOutras);
            AddField(_valorIcmsSt);
            AddField(_valorContabil);
            AddField(_valorContabilNaoContriSaida);
            AddField(_valorCredImposto);
            AddField(_valorDebitoImpostoNaoContribSaida);
            AddField(_domicilioFiscal);
        }

        /// <summary>
        /// Not supported, because a D line needs the movement list; only the two-argument Append
        /// produces output.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Static and shared by every SegmentoD instance; it turns a movement's EstadoGIASP into
        /// the numeric Codigo that keys the groups and fills the UF field.
        /// </summary>
        private static readonly EstadoGiaRepositorio EstadoGiaRepositorio = new EstadoGiaRepositorio();

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = string.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            // Rectification is always written as 0 and fiscal domicile as "A", on every line this
            // method emits.
            _retificacao.Value = 0m;
            _domicilioFiscal.Value = "A";

            // For the Simples GIA type the movements are replaced by an empty list, so the loop
            // below runs zero times and no D line is written.
            if (_giaToStore.TipoGiaToEnum == TipoGiaToEnum.Simples)
            {
                movimentos = new List<Movimento>();
            }

            // Example: movements keyed (Saida, code 20), (Entrada, code 10), (Saida, code 20) give
            // two groups, ordered with code 10 first. Because OrderBy is stable, groups that share
            // a code keep the order in which their keys first appeared.
            var indicadoresOperacoesPorEstadoGia = movimentos
                .GroupBy(c => new
                {
                    c.IndicadorOperacao,
                    codigoEstadoGia = EstadoGiaRepositorio.GetBySigla(c.EstadoGIASP).Codigo

                }).OrderBy(c => c.Key.codigoEstadoGia).ToList();

            foreach (var movimentosAgrupadas in indicadoresOperacoesPorEstadoGia)
            {
                if (movimentosAgrupadas.IsEmpty())
                {
                    return;
                }

                _indicadorMovimento.Value = movimentosAgrupadas.Key.IndicadorOperacao;
                _uf.Value = movimentosAgrupadas.Key.codigoEstadoGia;

                _baseIcms.Value = movimentosAgrupadas.Sum(c => c.BaseIcms);
                // The non-contributor columns are zero for entry groups. For exit groups only
                // movements that pass SomenteNaoContribuintes and SomenteSaidas are summed, so
                // three exits where one, with BaseIcms 100.00, passes both filters yield 100.00
                // here.
                _baseIcmsNaoContriSaida.Value =
                    movimentosAgrupadas.Key.IndicadorOperacao == IndicadorOperacaoEnum.Entrada
                        ? 0
                        : movimentosAgrupadas
                            .SomenteNaoContribuintes()
                            .SomenteSaidas()
                            .Sum(c => c.BaseIcms);

                _isentasNaoTributadas.Value = movimentosAgrupadas.Sum(c => c.ValorIcsmIsentas) ;

                // Adds IPI to the other ICMS value for each movement before summing: 10.00 + 2.50
                // and 5.00 + 0 give 17.50.
                _valorOutras.Value = movimentosAgrupadas.Sum(c => c.ValorIcmsOutras +
                                                                    c.ValorIpiDestacado);

                _valorIcmsSt.Value = movimentosAgrupadas.Sum(c => c.ValorICMSSTDestacado);

                _valorContabil.Value = movimentosAgrupadas.Sum(c => c.ValorContabil);

                _valorContabilNaoContriSaida.Value = movimentosAgrupadas.Key.IndicadorOperacao == IndicadorOperacaoEnum.Entrada
                        ? decimal.Zero
                        : movimentosAgrupadas
                            .SomenteNaoContribuintes()
                            .SomenteSaidas()
                            .Sum(c => c.ValorContabil);

                _valorCredImposto.Value = movimentosAgrupadas.Sum(c => c.ValorIcms);

                // The non-contributor debit sums SaldoDevedor, not ValorIcms, over the same
                // filtered exits.
                _valorDebitoImpostoNaoContribSaida.Value = movimentosAgrupadas.Key.IndicadorOperacao == IndicadorOperacaoEnum.Entrada
                        ? 0
                        : movimentosAgrupadas
                            .SomenteNaoContribuintes()
                            .SomenteSaidas()
                            .Sum(c => c.SaldoDevedor);


                // One line per group, written only after all of that group's fields have been set.
                AppendLine(stringBuilder);
            }
        }
    }
}

/*
 * Writes the quarterly payment lines of record type R31. The two-argument Append first selects the
 * store's quarterly movements that share the first given revenue's year, quarter, revenue code,
 * quota number and establishment order. The parameterless Append then groups those movements and
 * writes one line per group. Every line reuses the same field objects, which the constructor
 * registers once, so each group overwrites the values before AppendLine writes them. CNPJ,
 * competence and situation come from the store, amounts are summed per group, and the remaining
 * details are taken from each group's first movement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCTF.Layout.Campos;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.GIA;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.Modelo22TextFile.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCTF.Layout.Registros
{
    public class RegistroR31 : RegistroDctf, IRegistroMovimentoDctfTrim
    {
        /// <summary>
        /// Periodicity name returned by DctfHelper.GetPeriodicidade that is not written by its own
        /// first letter but as the value below.
        /// </summary>
        private const string periodicidadeDecendial = "Decendial";
        private const string periodicidadeDecendialValor = "X";
        /// <summary>
        /// Set once in the constructor and never changed by Append, so every line written starts
        /// with R31.
        /// </summary>
        private AlphaGiaSp _tipoRegistro = new AlphaGiaSp("Tipo", 3, false, false, null);
        private NumericoCodigoIdentificacaoModel22 _cnpj = new NumericoCodigoIdentificacaoModel22("CNPJ", 14, true);
        private NumericoAnoMes _anoMesCompetencia = new NumericoAnoMes("Ano e Mes Competência da Declaração", true);
        private NumericoGiaSp _situacao = new NumericoGiaSp("Situação", 1, true, true, 0);
        private NumericoDataDctf _dataEvento = new NumericoDataDctf("Data de Ocorrência do Evento", true);
        private NumericoCodigoIdentificacaoModel22 _grupo = new NumericoCodigoIdentificacaoModel22("Grupo", 2, true);
        private AlphaGiaSp _codReceita = new AlphaGiaSp("Codigo Receita", 6, false, false, null);
        private AlphaGiaSp _periodicidade = new AlphaGiaSp("Periodicidade", 1, false, false, null);
        private NumericoAnoDctf _periodoApurcaoAno = new NumericoAnoDctf("Ano do Período de Apuração", true);
        private NumericoGiaSp _periodoApurcaoTri = new NumericoGiaSp("Trimestre do Período de Apuração", 2, true, true, 0);
        /// <summary>
        /// The reserved fields are never assigned here, so every line keeps the value they were
        /// given at construction.
        /// </summary>
        private NumericoGiaSp _reservado1 = new NumericoGiaSp("Reservado", 2, true, true, 0);
        private NumericoGiaSp _reservado2 = new NumericoGiaSp("Reservado", 6, true, true, 0);
        private NumericoGiaSp _reservado3 = new NumericoGiaSp("Reservado", 14, true, true, 0);
        private NumericoGiaSp _numeroQuota = new NumericoGiaSp("Número da Quota", 1, true, true, 0);
        private NumericoDataDctf _periodoApurcao2 = new NumericoDataDctf("Período de Apuração", true);
        private NumericoCodigoIdentificacaoModel22 _cnpjDarf = new NumericoCodigoIdentificacaoModel22("Cnpj", 14, true);
        private AlphaGiaSp _codigoReceitaDARF = new AlphaGiaSp("Código da Receita do DARF", 4, false, false, null);
        private NumericoDataDctf _dataVencimento = new NumericoDataDctf("Data de Vencimento", true);
        private AlphaGiaSp _nReferencia = new AlphaGiaSp("Nº de Referência", 17, false, false, null);
        private NumericoGiaSp _valorPrincipal = new NumericoGiaSp("Valor do Principal", 14, true, true, 2);
        private NumericoGiaSp _valorMulta = new NumericoGiaSp("Valor da Multa", 14, true, true, 2);
        private NumericoGiaSp _valorJuros = new NumericoGiaSp("Valor da Juros", 14, true, true, 2);
        private NumericoGiaSp _valorPagoQuota = new NumericoGiaSp("Valor da Pago da Quota", 14, true, true, 2);
        private NumericoGiaSp _reservado5 = new NumericoGiaSp("Reservado", 10, true, true, 0);
        private readonly IDctfStore _dctfStore;
        /// <summary>
        /// Filled by the two-argument Append and read by the override; it stays null until the
        /// overload has run.
        /// </summary>
        private List<MovDctfRegistroTrim> _movimentoRegistroDctfsPagamentoTrim;
        private List<MovDctfRegistro> _movimentoRegistroDctfsPagamento;

        public RegistroR31(IDctfStore dctfStore)
        {
            _dctfStore = dctfStore;
            AddFields();
            _tipoRegistro.Value = "R31";
        }

        /// <summary>
        /// Registers each field with the base record in sequence; a new field must be placed at its
        /// position within this order.
        /// </summary>
        private void AddFields()
        {
            AddField(_tipoRegistro);
            AddField(_cnpj);
            AddField(_anoMesCompetencia);
            AddField(_situacao);
            AddField(_dataEvento);
            AddField(_grupo);
            AddField(_codReceita);
            AddField(_periodicidade);
            AddField(_periodoApurcaoAno);
            AddField(_periodoApurcaoTri);
            AddField(_reservado1);
            AddField(_reservado2);
            AddField(_reservado3);
            AddField(_numeroQuota);
            AddField(_periodoApurcao2);
            AddField(_cnpjDarf);
            AddField(_codigoReceitaDARF);
            AddField(_dataVencimento);
            AddField(_nReferencia);
            AddField(_valorPrincipal);
            AddField(_valorMulta);
            AddField(_valorJuros);
            AddField(_valorPagoQuota);
            AddField(_reservado5);
        }

        /// <summary>
        /// Precondition: the movement list must already be set by the two-argument overload,
        /// because GroupBy on a null list throws. The key includes TipoRegistro, which the filter
        /// does not, so one filtered set can yield one line per record type.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            foreach (var grupo in _movimentoRegistroDctfsPagamentoTrim.GroupBy(c => new { c.AnoApuracao, c.TrimApuracao, c.TipoRegistro, c.CodigoReceita, c.NumeroQuota })
                .ToList())
            {
                if (grupo.FirstOrDefault() != null)
                {

                    // Only groups whose total paid is positive produce a line; a zero or negative
                    // total writes nothing for that group.
                    if (grupo.Sum(c => c.VlPago) > 0)
                    {
                        _cnpj.Value = _dctfStore.Estabelecimento.Cnpj.NoSimbols();
                        _anoMesCompetencia.Value = _dctfStore.DataInicio;
                        _situacao.Value = _dctfStore.DeclaracaoDebitoCreditoSetting.SituacaoId;
                        // An original declaration leaves the event date empty; any other situation
                        // uses the declaration's start date.
                        if (_dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.Original)
                        {
                            _dataEvento.Value = null;
                        }
                        else
                        {
                            _dataEvento.Value = _dctfStore.DataInicio;
                        }
                        _grupo.Value = grupo.Key.TipoRegistro;
                        _codReceita.Value = grupo.Key.CodigoReceita.NoSimbols();

                        // Example: "Mensal" is written as "M" and "Trimestral" as "T", while
                        // "Decendial" is written as "X" instead of its first letter "D".
                        var periodo = DctfHelper.GetPeriodicidade(grupo.Key.CodigoReceita);
                        if (periodo == periodicidadeDecendial)
                        {
                            _periodicidade.Value = periodicidadeDecendialValor.Substring(0, 1);
                        }
                        else
                        {
                            _periodicidade.Value = periodo.Substring(0, 1);
                        }

                        _periodoApurcaoAno.Value = grupo.First().PeriodoApuracao;

                        // For the four listed periodicities the year is kept as it is. Any other
                        // periodicity moves it back one year, so a period in year N is written as
                        // N-1.
                        if (periodo == "Trimestral" || periodo == "Mensal" || periodo == "Diária" || periodo == periodicidadeDecendial)
                        {
                            _periodoApurcaoAno.Value = grupo.First().PeriodoApuracao;
                        }
                        else
                        {
                            _periodoApurcaoAno.Value = grupo.First().PeriodoApuracao.AddYears(-1);
                        }

                        // Quarter and quota come from the group key, so they are the same for
                        // every movement in the group.
                        _periodoApurcaoTri.Value = grupo.Key.TrimApuracao;
                        _numeroQuota.Value = grupo.Key.NumeroQuota;
                        _periodoApurcao2.Value = grupo.First().PeriodoApuracao;
                        // For record types 09 and 03, the DARF CNPJ joins the first eight digits
                        // of the establishment's CNPJ with the movement's OrdemEstabelecimento,
                        // which must supply the remaining six digits of the 14-wide field. Other
                        // types use the establishment's full CNPJ.
                        if (grupo.First().TipoRegistro.Equals("09") || grupo.First().TipoRegistro.Equals("03"))
                        {
                            var inicioDoCnpjDarf = _dctfStore.Estabelecimento.Cnpj.NoSimbols().Substring(0, 8);
                            var fimdoCnpjDaf = grupo.First().OrdemEstabelecimento.NoSimbols();
                            _cnpjDarf.Value = inicioDoCnpjDarf + fimdoCnpjDaf;
                        }
                        else
                        {
                            _cnpjDarf.Value = _dctfStore.Estabelecimento.Cnpj.NoSimbols();
                        }

                        // Revenue code, due date and reference number come from the group's first
                        // movement, while the four amounts below are totals over all of its
                        // movements.
                        _codigoReceitaDARF.Value = grupo.First().CodigoReceita.NoSimbols();
                        _dataVencimento.Value = grupo.First().DtVencimento;
                        _nReferencia.Value = grupo.First().NReferencia;
                        _valorPrincipal.Value = grupo.Sum(c => c.VlPrincipal);
                        _valorMulta.Value = grupo.Sum(c => c.VlMulta);
                        _valorJuros.Value = grupo.Sum(c => c.VlJuros);
                        _valorPagoQuota.Value = grupo.Sum(c => c.VlPago);
                        AppendLine(stringBuilder);
                    }
                }
            }
        }

        /// <summary>
        /// Only the first element of receitas is used, as the filter key. If receitas is empty
        /// while the store holds movements, reading that element's properties throws. Because the
        /// filter also matches OrdemEstabelecimento, every line written shares that establishment
        /// order.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovDctfRegistroTrim> receitas)
        {
            var mov = receitas;
            _movimentoRegistroDctfsPagamentoTrim = _dctfStore.MovimentoRegistroDctfsTrim
                .Where(c => c.AnoApuracao == mov.FirstOrDefault().AnoApuracao
                    && c.TrimApuracao == mov.FirstOrDefault().TrimApuracao
                    && c.CodigoReceita == mov.FirstOrDefault().CodigoReceita
                    && c.NumeroQuota == mov.FirstOrDefault().NumeroQuota
                    && c.OrdemEstabelecimento == mov.FirstOrDefault().OrdemEstabelecimento)
                .ToList();
            Append(stringBuilder);
        }
    }
}

/*
 * Writes one fixed-width "R11" DCTF line per payment movement. The list overload of Append takes
 * the first given movement as a key and selects matching movements from the shared IDctfStore into
 * a field. It then calls the parameterless Append, which loops over those movements and skips any
 * that has a DCOMP number. For each movement the loop sets every field from the store's
 * establishment and declaration settings and from the movement: group, revenue code, periodicity,
 * apuração period, establishment order, DARF CNPJ, due date, reference and amounts. It then calls
 * AppendLine. The field objects are shared across iterations, so their values only reflect the
 * current line.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.Modelo22TextFile.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.Infra;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCTF.Layout.Registros
{
    public class RegistroR11 : RegistroDctf, IRegistroMovimentoDctf
    {
        private readonly IDctfStore _dctfStore;
        /// <summary>
        /// The list overload fills this and the parameterless overload reads it. It starts null, so
        /// the list overload has to run first.
        /// </summary>
        private System.Collections.Generic.List<MovDctfRegistro> _movimentoRegistroDctfsPagamento;
        private readonly AlphaGiaSp _tipoRegistro = new AlphaGiaSp("Tipo", 3);

        private readonly NumericoCodigoIdentificacaoModel22 _cnpj =
            new NumericoCodigoIdentificacaoModel22("CNPJ", 14, true);

        private readonly NumericoAnoMes _anoMesCompetencia =
            new NumericoAnoMes("Ano e Mes Competência da Declaração", true);

        private readonly NumericoGiaSp _situacao = new NumericoGiaSp("Situação", 1, true);
        private readonly NumericoDataDctf _dataEvento = new NumericoDataDctf("Data de Ocorrência do Evento", true);

        private readonly NumericoCodigoIdentificacaoModel22 _grupo = new NumericoCodigoIdentificacaoModel22("Grupo", 2, true);
        private readonly AlphaGiaSp _codReceita = new AlphaGiaSp("Codigo Receita", 6);
        private readonly AlphaGiaSp _periodicidade = new AlphaGiaSp("Periodicidade", 1);
        private readonly NumericoAnoDctf _periodoApurcaoAno = new NumericoAnoDctf("Período de Apuração ano", true);
        private readonly AlphaGiaSp _periodoApurcaoMes = new AlphaGiaSp("Período de Apuração mes", 2);
        private readonly AlphaGiaSp _periodoApurcaoDia = new AlphaGiaSp("Período de Apuração mes", 2);
        private readonly NumericoGiaSp _ordemEstabelecimento = new NumericoGiaSp("Ordem do Estabelecimento", 6, true);
        private readonly NumericoCodigoIdentificacaoModel22 _cnpjInc = new NumericoCodigoIdentificacaoModel22("CNPJ da Incorporação/Matrícula CEI", 14, true);
        private readonly NumericoGiaSp _reservado1 = new NumericoGiaSp("Reservado", 1, true);

        private readonly NumericoDataDctf _periodoApurcao2 = new NumericoDataDctf("Período de Apuração", true);

        private readonly NumericoCodigoIdentificacaoModel22 _cnpjDarf = new NumericoCodigoIdentificacaoModel22("Cnpj", 14, true);
        private readonly AlphaGiaSp _codigoReceitaDARF = new AlphaGiaSp("Código da Receita do DARF", 4);
        private readonly NumericoDataDctf _dataVencimento = new NumericoDataDctf("Data de Vencimento", true);
        private readonly AlphaGiaSp _nReferencia = new AlphaGiaSp("Nº de Referência", 17);
        private readonly NumericoGiaSp _valorPrincipal = new NumericoGiaSp("Valor do Principal", 14, true, true, 2);
        private readonly NumericoGiaSp _valorMulta = new NumericoGiaSp("Valor da Multa", 14, true, true, 2);
        private readonly NumericoGiaSp _valorJuros = new NumericoGiaSp("Valor da Juros", 14, true, true, 2);
        private readonly NumericoGiaSp _valorPago = new NumericoGiaSp("Valor da Pago", 14, true, true, 2);
        private readonly NumericoGiaSp _reservado2 = new NumericoGiaSp("Reservado", 10, true);

        /// <summary>
        /// GetPeriodicidade names this periodicity "Decendial", but its one-letter code is X rather
        /// than its first letter.
        /// </summary>
        private const string periodicidadeDecendial = "Decendial";
        private const string periodicidadeDecendialValor = "X";


        /// <summary>
        /// _tipoRegistro is set once here and keeps "R11" on every line, because Append never
        /// reassigns it.
        /// </summary>
        public RegistroR11(IDctfStore dctfStore)
        {
            _dctfStore = dctfStore;
            AddFields();
            _tipoRegistro.Value = "R11";
        }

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
            AddField(_periodoApurcaoMes);
            AddField(_periodoApurcaoDia);
            AddField(_ordemEstabelecimento);
            AddField(_cnpjInc);
            AddField(_reservado1);

            AddField(_periodoApurcao2);
            AddField(_cnpjDarf);
            AddField(_codigoReceitaDARF);
            AddField(_dataVencimento);
            AddField(_nReferencia);
            AddField(_valorPrincipal);
            AddField(_valorMulta);
            AddField(_valorJuros);
            AddField(_valorPago);
            AddField(_reservado2);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Only movements with an empty NumeroDcomp produce a line. Each pass overwrites every
            // field before AppendLine, so one set of field objects serves all lines.
            foreach (var item in _movimentoRegistroDctfsPagamento.Where(c =>
                     string.IsNullOrEmpty(c.NumeroDcomp)).ToList())
            {
                _cnpj.Value = _dctfStore.Estabelecimento.Cnpj.NoSimbols();
                _anoMesCompetencia.Value = _dctfStore.DataInicio;
                _situacao.Value = _dctfStore.DeclaracaoDebitoCreditoSetting.SituacaoId;

                // The event date is empty for an original declaration and takes DataInicio
                // otherwise.
                if (_dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.Original)
                {
                    _dataEvento.Value = null;
                }
                else
                {
                    _dataEvento.Value = _dctfStore.DataInicio;
                }


                _grupo.Value = item.TipoRegistro;
                _codReceita.Value = item.CodigoReceita.NoSimbols();
                // The periodicity code is the first letter of the name GetPeriodicidade returns,
                // e.g. Mensal gives M and Trimestral gives T, with Decendial mapped to X. The
                // returned name must be non-empty for Substring.
                var periodicidadeCodigoReceita = DctfHelper.GetPeriodicidade(item.CodigoReceita);
                if (periodicidadeCodigoReceita == periodicidadeDecendial)
                {
                    _periodicidade.Value = periodicidadeDecendialValor.Substring(0, 1);
                }
                else
                {
                    _periodicidade.Value = periodicidadeCodigoReceita.Substring(0, 1);
                }


                _periodoApurcaoAno.Value = item.PeriodoApuracao;

                // The establishment order is written only for groups 09 and 03; every other group
                // leaves it empty.
                if (item.TipoRegistro.Equals("09") || item.TipoRegistro.Equals("03"))
                {
                    var ordem = item.OrdemEstabelecimento;
                    _ordemEstabelecimento.Value = ordem;
                }
                else
                {
                    _ordemEstabelecimento.Value = null;
                }

                // For these periodicities the apuração date is split into year, month (from
                // GetMesPeridiocidade) and day. The day is "00" except for daily, which uses the
                // two-digit day, and decendial, which uses 01 for days 1–10, 02 for 11–20 and 03
                // from 21 on. Example: a decendial date on the 15th gives 02.
                if (periodicidadeCodigoReceita == "Trimestral" || periodicidadeCodigoReceita == "Mensal" ||
                    periodicidadeCodigoReceita == "Diária" || periodicidadeCodigoReceita == periodicidadeDecendial)
                {
                    _periodoApurcaoAno.Value = item.PeriodoApuracao;
                    _periodoApurcaoMes.Value = DctfHelper.GetMesPeridiocidade(periodicidadeCodigoReceita, item.PeriodoApuracao);
                    _periodoApurcaoDia.Value = "00";
                    var dia = item.PeriodoApuracao.ToString("dd");
                    var diaPeriodo = dia.To<int>() <= 10 ? "01" : dia.To<int>() <= 20 ? "02" : "03";
                    if (periodicidadeCodigoReceita == "Diária")
                    {
                        _periodoApurcaoDia.Value = dia;
                    }
                    if (periodicidadeCodigoReceita == periodicidadeDecendial)
                    {
                        _periodoApurcaoDia.Value = diaPeriodo;
                    }
                }
                else
                {
                    // Any other periodicity writes the previous year, no month and day "00", so a
                    // period in year N is reported as N−1.
                    _periodoApurcaoAno.Value = item.PeriodoApuracao.AddYears(-1);
                    _periodoApurcaoMes.Value = null;
                    _periodoApurcaoDia.Value = "00";
                }

                _periodoApurcao2.Value = item.PeriodoApuracao;
                // For groups 09 and 03 the DARF CNPJ joins the first 8 digits of the establishment
                // CNPJ (its root) with the movement's order. Example: root 12345678 with order
                // 000195 gives 12345678000195, which fills the 14-digit field. Other groups use
                // the establishment CNPJ as it is.
                if (item.TipoRegistro.Equals("09") || item.TipoRegistro.Equals("03"))
                {
                    var raiz = _dctfStore.Estabelecimento.Cnpj.NoSimbols().Substring(0, 8);
                    var ordem = item.OrdemEstabelecimento.NoSimbols();
                    _cnpjDarf.Value = raiz + ordem;
                }
                else
                {
                    _cnpjDarf.Value = _dctfStore.Estabelecimento.Cnpj.NoSimbols();
                }

                _codigoReceitaDARF.Value = item.CodigoReceita.NoSimbols();
                _dataVencimento.Value = item.DtVencimento;
                _nReferencia.Value = item.NReferencia;
                _valorPrincipal.Value = item.VlPrincipal;
                _valorMulta.Value = item.VlMulta;
                _valorJuros.Value = item.VlJuros;
                _valorPago.Value = item.VlPrincipal;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Only the first element of receitas is read, as a key. The overload keeps the store's
        /// movements with ObjType 46 and the same revenue code, apuração period, group and
        /// establishment order, then writes them. receitas must not be empty when the store holds
        /// movements, since the key is read while they are compared.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<MovDctfRegistro> receitas)
        {
            var mov = receitas;
            _movimentoRegistroDctfsPagamento = _dctfStore.MovimentoRegistroDctfs.Where(c => c.CodigoReceita == mov.FirstOrDefault().CodigoReceita && c.ObjType == 46 && c.PeriodoApuracao == mov.FirstOrDefault().PeriodoApuracao && c.TipoRegistro == mov.FirstOrDefault().TipoRegistro && c.OrdemEstabelecimento == mov.FirstOrDefault().OrdemEstabelecimento).ToList();
            this.Append(stringBuilder);
        }
    }
}

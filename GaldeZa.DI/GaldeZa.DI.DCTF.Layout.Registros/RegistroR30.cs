/*
 * Writes R30 lines of a DCTF text file, one for each group of quarterly movement entries, and
 * follows each line with the lines of its child movement records. Callers must use
 * Append(stringBuilder, receitas) first: it loads the matching entries from the store into
 * _movimentoRegistroDctfsQuotasTrim, and the other Append overload then reads that list. That
 * overload groups the entries and overwrites the same field objects with each group's values. It
 * writes them as one line through AppendLine and then passes the group's entries to every child
 * record. Children given to the constructor are also registered with AddRecords, so GetSum counts
 * their lines.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.Modelo22TextFile.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCTF.Layout.Registros
{
    public class RegistroR30 : RegistroDctf, IRegistroMovimentoDctfTrim
    {
        /// <summary>
        /// When DctfHelper.GetPeriodicidade returns this text, the periodicity column gets
        /// periodicidadeDecendialValor instead of the text's first letter.
        /// </summary>
        private const string periodicidadeDecendial = "Decendial";
        private const string periodicidadeDecendialValor = "X";
        private readonly IDctfStore _dctfStore;
        private readonly List<IRegistroMovimentoDctf> _registroMovimentoDctfs;
        private readonly List<IRegistroMovimentoDctfTrim> _registroMovimentoDctfsTrim;
        /// <summary>
        /// Only Append(stringBuilder, receitas) sets this list, and Append(stringBuilder) reads it,
        /// so that overload has to run first.
        /// </summary>
        private List<MovDctfRegistroTrim> _movimentoRegistroDctfsQuotasTrim;
        /// <summary>
        /// Field objects are created once and reused for every line; each group in Append
        /// overwrites their Value before the line is written.
        /// </summary>
        private readonly AlphaGiaSp _tipoRegistro = new AlphaGiaSp("Tipo", 3);
        private readonly NumericoCodigoIdentificacaoModel22 _cnpj = new NumericoCodigoIdentificacaoModel22("CNPJ", 14);
        private readonly NumericoAnoMes _anoMesCompetencia = new NumericoAnoMes("Ano e Mes Competência da Declaração");
        private readonly NumericoGiaSp _situacao = new NumericoGiaSp("Situação", 1);
        private readonly NumericoDataDctf2 _dataEvento = new NumericoDataDctf2("Data de Ocorrência do Evento");
        private readonly NumericoCodigoIdentificacaoModel22 _grupo = new NumericoCodigoIdentificacaoModel22("Grupo", 2);
        private readonly AlphaGiaSp _codReceita = new AlphaGiaSp("Codigo Receita", 6);
        private readonly AlphaGiaSp _periodicidade = new AlphaGiaSp("Periodicidade", 1);
        private readonly NumericoAnoDctf _periodoApurcaoAno = new NumericoAnoDctf("Período de Apuração");
        private readonly NumericoGiaSp _periodoApurcaoTri = new NumericoGiaSp("Trimestre do Período de Apuração", 2);
        /// <summary>
        /// The reserved fields are added to the layout but never given a Value here.
        /// </summary>
        private readonly NumericoGiaSp _reservado1 = new NumericoGiaSp("Reservado", 2);
        private readonly NumericoGiaSp _reservado2 = new NumericoGiaSp("Reservado", 6);
        private readonly NumericoGiaSp _reservado3 = new NumericoGiaSp("Reservado", 14);
        private readonly NumericoGiaSp _quotas = new NumericoGiaSp("Número da Quota", 1);
        private readonly NumericoGiaSp _reservado4 = new NumericoGiaSp("Reservado", 10);

        public RegistroR30(IDctfStore dctfStore, List<IRegistroMovimentoDctfTrim> registroMovimentoDctfs)
        {
            _dctfStore = dctfStore;
            _registroMovimentoDctfsTrim = registroMovimentoDctfs;
            _tipoRegistro.Value = "R30";
            AddFields();
            // Registering the children as records lets GetSum include the lines they count.
            this.AddRecords(registroMovimentoDctfs.ToList<IRegistroDctf>());
        }

        private void AddFields()
        {
            // The order of these AddField calls sets the column order, because AppendLine writes
            // Campos in insertion order.
            this.AddField(_tipoRegistro);
            this.AddField(_cnpj);
            this.AddField(_anoMesCompetencia);
            this.AddField(_situacao);
            this.AddField(_dataEvento);
            this.AddField(_grupo);
            this.AddField(_codReceita);
            this.AddField(_periodicidade);
            this.AddField(_periodoApurcaoAno);
            this.AddField(_periodoApurcaoTri);
            this.AddField(_reservado1);
            this.AddField(_reservado2);
            this.AddField(_reservado3);
            this.AddField(_quotas);
            this.AddField(_reservado4);
        }

        public override void Append(IStringBuilder stringBuilder)
        {

            // Each distinct (year, quarter, record type, revenue code, quota number) gives one R30
            // line, ordered by revenue code; groups with the same code keep the order in which
            // they first appear.
            foreach (var movimentoDctfs in _movimentoRegistroDctfsQuotasTrim.GroupBy(c =>
                         new
                         {
                             c.AnoApuracao,
                             c.TrimApuracao,
                             c.TipoRegistro,
                             c.CodigoReceita,
                             c.NumeroQuota
                         }).OrderBy(c => c.Key.CodigoReceita).ToList())
            {
                // Store-level values are the same for every group but are set again on each pass
                // because the fields are shared.
                _cnpj.Value = _dctfStore.Estabelecimento.Cnpj.NoSimbols();

                _anoMesCompetencia.Value = _dctfStore.DataInicio;
                _situacao.Value = _dctfStore.DeclaracaoDebitoCreditoSetting.SituacaoId;

                // For a Normal declaration the event date is null, which NumericoDataDctf2 writes
                // as 00000000 and logs as a warning because the field is mandatory; any other
                // situation uses DataInicio.
                if (_dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.Normal)
                    _dataEvento.Value = null;
                else
                    _dataEvento.Value = _dctfStore.DataInicio;

                _grupo.Value = movimentoDctfs.Key.TipoRegistro;
                _codReceita.Value = movimentoDctfs.Key.CodigoReceita.NoSimbols();

                var periodcidadeText = DctfHelper.GetPeriodicidade(movimentoDctfs.Key.CodigoReceita);

                // Example: "Mensal" gives "M", while "Decendial" gives "X" from the constant.
                if (periodcidadeText == periodicidadeDecendial)
                {
                    _periodicidade.Value = periodicidadeDecendialValor.Substring(0, 1);
                }
                else
                {
                    _periodicidade.Value = periodcidadeText.Substring(0, 1);
                }

                // For these four periodicity texts the year of PeriodoApuracao is used as it is;
                // any other text uses the previous year, e.g. a PeriodoApuracao in 2024 writes
                // 2023.
                if (periodcidadeText == "Trimestral" || periodcidadeText == "Mensal" || periodcidadeText == "Diária" || periodcidadeText == periodicidadeDecendial)                    
                {
                    _periodoApurcaoAno.Value = movimentoDctfs.First().PeriodoApuracao;
                }
                else
                {
                    _periodoApurcaoAno.Value = movimentoDctfs.First().PeriodoApuracao.AddYears(-1);
                }

                _periodoApurcaoTri.Value = movimentoDctfs.Key.TrimApuracao;

                // The quota number is taken from the group's first entry; every entry in the group
                // shares it through the key.
                _quotas.Value = movimentoDctfs.First().NumeroQuota;
                
                // The R30 line is written before its children so that their lines follow it.
                this.AppendLine(stringBuilder);

                // Each child receives only this group's entries.
                foreach (var movimentoDctfsTrim in _registroMovimentoDctfsTrim)
                    movimentoDctfsTrim.Append(stringBuilder, movimentoDctfs.ToList());
            }
        }

        public void Append(IStringBuilder stringBuilder, List<MovDctfRegistroTrim> receitas)
        {

            // Entries are chosen by the first receita's year, quarter, revenue code and
            // establishment order, so receitas is expected to be non-empty. Record type and quota
            // are not filtered here, so Append may split the result into several groups.
            _movimentoRegistroDctfsQuotasTrim = _dctfStore.MovimentoRegistroDctfsTrim
                .Where(c =>
                    c.AnoApuracao == receitas.FirstOrDefault().AnoApuracao &&
                    c.TrimApuracao == receitas.FirstOrDefault().TrimApuracao &&
                    c.CodigoReceita == receitas.FirstOrDefault().CodigoReceita &&
                    c.OrdemEstabelecimento == receitas.FirstOrDefault().OrdemEstabelecimento)
                .ToList();



            this.Append(stringBuilder);
        }
    }
}

/*
 * Writes the R10 debit lines of the DCTF file: one line for each group of movement entries that
 * share the period, the record type, the revenue code, the establishment order and the SCP/INC
 * flag, with the groups in order of period. Each line carries the summed debit together with the
 * periodicity, year, month and day, which are derived from the revenue code through DctfHelper.
 * After each line, every child record given to the constructor is appended with that group's
 * entries, except when the group's debt is split into quotas. Groups whose summed debit is zero or
 * negative produce no line.
 */
namespace GaldeZa.DI.DCTF.Layout.Registros
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.DCTF.Layout.Campos;
    using GaldeZa.DI.DCTF.Settings;
    using GaldeZa.DI.DCTF.Utils;
    using GaldeZa.DI.GIA.Campos;
    using GaldeZa.DI.GIA.GiaRJ.Campos;
    using GaldeZa.DI.Modelo22TextFile.Campos;
    using GaldeZa.DI.Sped;
    using GaldeZa.Tipos;

    public class RegistroR10 : RegistroDctf, IRegistroMovimentoDctf
    {
        /// <summary>
        /// Periodicity text returned by DctfHelper.GetPeriodicidade for ten-day periods. The field
        /// receives "X" instead of the text's first letter.
        /// </summary>
        private const string periodicidadeDecendial = "Decendial";

        private const string periodicidadeDecendialValor = "X";

        private readonly IDctfStore _dctfStore;

        /// <summary>
        /// Child records that Append calls with each group's entries right after that group's R10
        /// line. The same list is also handed to the base through AddRecords.
        /// </summary>
        private readonly List<IRegistroMovimentoDctf> _registroMovimentoDctfs;

        private readonly AlphaGiaSp _tipoRegistro = new AlphaGiaSp("Tipo", 3);

        private readonly NumericoCodigoIdentificacaoModel22 _cnpj = new NumericoCodigoIdentificacaoModel22("CNPJ", 14, isMandatory: true);

        private readonly NumericoAnoMes _anoMesCompetencia = new NumericoAnoMes("Ano e Mes Competência da Declaração", isMandatory: true);

        private readonly NumericoGiaSp _situacao = new NumericoGiaSp("Situação", 1, isMandatory: true, isFixed: true);

        private readonly NumericoDataDctf2 _dataEvento = new NumericoDataDctf2("Data de Ocorrência do Evento", isMandatory: true);

        private readonly NumericoCodigoIdentificacaoModel22 _grupo = new NumericoCodigoIdentificacaoModel22("Grupo", 2, isMandatory: true);

        private readonly AlphaGiaSp _codReceita = new AlphaGiaSp("Codigo Receita", 6);

        private readonly AlphaGiaSp _periodicidade = new AlphaGiaSp("Periodicidade", 1);

        private readonly NumericoAnoDctf _periodoApurcaoAno = new NumericoAnoDctf("Período de Apuração", isMandatory: true);

        private readonly AlphaGiaSp _periodoApurcaoMes = new AlphaGiaSp("Período de Apuração", 2);

        private readonly AlphaGiaSp _periodoApurcaoDia = new AlphaGiaSp("Período de Apuração", 2);

        private readonly NumericoGiaSp _ordemEstabelecimento = new NumericoGiaSp("Ordem do Estabelecimento", 6, isMandatory: true, isFixed: true);

        private readonly NumericoCodigoIdentificacaoModel22 _cnpjInc = new NumericoCodigoIdentificacaoModel22("CNPJ da Incorporação/Matrícula CEI", 14, isMandatory: true);

        private readonly NumericoGiaSp _reservado1 = new NumericoGiaSp("Reservado", 1, isMandatory: true, isFixed: true);

        private readonly NumericoGiaSp _valorDebito = new NumericoGiaSp("Valor do Débito", 14, isMandatory: true, isFixed: true, scale: 2);

        private readonly NumericoGiaSp _balancoReducao = new NumericoGiaSp("Balanço de Redução", 1, isMandatory: true, isFixed: true);

        private readonly NumericoGiaSp _quotas = new NumericoGiaSp("O saldo deste débito será dividido em quotas", 1, isMandatory: true, isFixed: true);

        private readonly NumericoGiaSp _reservado2 = new NumericoGiaSp("Reservado", 1, isMandatory: true, isFixed: true);

        private readonly NumericoGiaSp _debitoSCP = new NumericoGiaSp("Débito de SCP/INC", 1, isMandatory: true, isFixed: true);

        private readonly NumericoGiaSp _reservado3 = new NumericoGiaSp("Reservado", 10, isMandatory: true, isFixed: true);

        /// <summary>
        /// The child list is copied into a new IRegistroDctf list for AddRecords, but Append
        /// iterates the original list held in the field.
        /// </summary>
        public RegistroR10(IDctfStore dctfStore, List<IRegistroMovimentoDctf> registroMovimentoDctfs)
        {
            this._dctfStore = dctfStore;
            this._registroMovimentoDctfs = registroMovimentoDctfs;
            this._tipoRegistro.Value = "R10";
            this.AddFields();
            this.AddRecords(registroMovimentoDctfs.ToList<IRegistroDctf>());
        }

        private void AddFields()
        {
            this.AddField(this._tipoRegistro);
            this.AddField(this._cnpj);
            this.AddField(this._anoMesCompetencia);
            this.AddField(this._situacao);
            this.AddField(this._dataEvento);
            this.AddField(this._grupo);
            this.AddField(this._codReceita);
            this.AddField(this._periodicidade);
            this.AddField(this._periodoApurcaoAno);
            this.AddField(this._periodoApurcaoMes);
            this.AddField(this._periodoApurcaoDia);
            this.AddField(this._ordemEstabelecimento);
            this.AddField(this._cnpjInc);
            this.AddField(this._reservado1);
            this.AddField(this._valorDebito);
            this.AddField(this._balancoReducao);
            this.AddField(this._quotas);
            this.AddField(this._reservado2);
            this.AddField(this._debitoSCP);
            this.AddField(this._reservado3);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Grouping merges entries that match on all five key properties. OrderBy sorts the
            // groups by period, so their lines appear in chronological order.
            foreach (var grupo in this._dctfStore.MovimentoRegistroDctfs.GroupBy(c => new { c.PeriodoApuracao, c.TipoRegistro, c.CodigoReceita, c.OrdemEstabelecimento, c.DebitoSCPINC }).OrderBy(c => c.Key.PeriodoApuracao).ToList())
            {
                // A group whose total is zero or negative is skipped entirely, so no R10 line and
                // no child lines are written for it.
                if (grupo.Sum(c => c.ValorDebitoApuracao) <= 0)
                {
                    continue;
                }

                this._cnpj.Value = this._dctfStore.Estabelecimento.Cnpj.NoSimbols();

                this._anoMesCompetencia.Value = this._dctfStore.DataInicio;

                this._situacao.Value = this._dctfStore.DeclaracaoDebitoCreditoSetting.SituacaoId;

                if (this._dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.Normal)
                {
                    this._dataEvento.Value = null;
                }
                else
                {
                    // A declaration that is not Normal records the end of the period as the event
                    // date, whereas RegistroR03 uses DataInicio.
                    this._dataEvento.Value = this._dctfStore.DataFinal;
                }

                this._grupo.Value = grupo.Key.TipoRegistro;

                this._codReceita.Value = grupo.Key.CodigoReceita.NoSimbols();

                // The periodicity depends only on the revenue code, and the field stores just one
                // character of it.
                var periodicidade = DctfHelper.GetPeriodicidade(grupo.Key.CodigoReceita);

                if (periodicidade == periodicidadeDecendial)
                {
                    this._periodicidade.Value = periodicidadeDecendialValor.Substring(0, 1);
                }
                else
                {
                    this._periodicidade.Value = periodicidade.Substring(0, 1);
                }

                // A ordem do estabelecimento só é informada para os grupos 09 e 03
                if (grupo.Key.TipoRegistro.Equals("09") || grupo.Key.TipoRegistro.Equals("03"))
                {
                    var ordemEstabelecimento = grupo.Key.OrdemEstabelecimento;
                    this._ordemEstabelecimento.Value = ordemEstabelecimento;
                }
                else
                {
                    this._ordemEstabelecimento.Value = null;
                }

                // For these four periodicities the year and month come from the period of the
                // group's first entry. The day stays "00" unless the periodicity is daily or
                // ten-day.
                if (periodicidade == "Trimestral" || periodicidade == "Mensal" || periodicidade == "Diária" || periodicidade == periodicidadeDecendial)
                {
                    this._periodoApurcaoAno.Value = grupo.First().PeriodoApuracao;

                    this._periodoApurcaoMes.Value = DctfHelper.GetMesPeridiocidade(periodicidade, grupo.First().PeriodoApuracao);

                    this._periodoApurcaoDia.Value = "00";

                    var diaPeriodoApuracao = grupo.First().PeriodoApuracao.ToString("dd");

                    // Maps the day of the month to its ten-day slot: day 7 gives "01", day 15
                    // gives "02", and day 25 gives "03".
                    var diaDeclaracao = diaPeriodoApuracao.To<int>() <= 10 ? "01" : diaPeriodoApuracao.To<int>() <= 20 ? "02" : "03";

                    if (periodicidade == "Diária")
                    {
                        this._periodoApurcaoDia.Value = diaPeriodoApuracao;
                    }

                    if (periodicidade == periodicidadeDecendial)
                    {
                        this._periodoApurcaoDia.Value = diaDeclaracao;
                    }
                }
                else
                {
                    // For any other periodicity the year written is one before the year of the
                    // period (a period in year N gives N-1), the month is left empty and the day
                    // is "00".
                    this._periodoApurcaoAno.Value = grupo.First().PeriodoApuracao.AddYears(-1);

                    this._periodoApurcaoMes.Value = null;

                    this._periodoApurcaoDia.Value = "00";
                }

                // The debit is the total of ValorDebitoApuracao over every entry in the group,
                // written with two decimal places.
                this._valorDebito.Value = grupo.Sum(c => c.ValorDebitoApuracao);

                this._balancoReducao.Value = 0;

                // The key does not include DebitosQuotas, so only the first entry decides the
                // quota flag: a value of 2 or more gives 1, and anything else gives 0.
                if (grupo.First().DebitosQuotas > 1)
                {
                    this._quotas.Value = 1;
                }
                else
                {
                    this._quotas.Value = 0;
                }

                this._debitoSCP.Value = grupo.Key.DebitoSCPINC;

                this.AppendLine(stringBuilder);

                // When the flag above is 1, the group's line ends the output for that group and no
                // child records are written.
                if (grupo.First().DebitosQuotas > 1)
                {
                    continue;
                }

                // Each child record gets its own new list of this group's entries, so its lines
                // follow this R10 line in the order of the list.
                foreach (var registroReceita in this._registroMovimentoDctfs)
                {
                    registroReceita.Append(stringBuilder, grupo.ToList());
                }
            }
        }

        /// <summary>
        /// Satisfies IRegistroMovimentoDctf by ignoring the list and regenerating every group from
        /// the store.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovDctfRegistro> receitas)
        {
            this.Append(stringBuilder);
        }
    }
}

/*
 * Builds the fixed-width R12 lines of a DCTF text file, one line for each movement whose
 * NumeroDcomp is not null or empty. The constructor registers eighteen field objects in a fixed
 * order, and that order sets the column layout. For each row, Append fills those shared field
 * objects from the store and the movement and then writes the line with AppendLine. Callers use
 * the two-argument Append, which sets the movement list before the loop reads it.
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
    public class RegistroR12 : RegistroDctf, IRegistroMovimentoDctf
    {
        /// <summary>
        /// The field objects are reused for every row, so a value not reassigned in the loop keeps
        /// its constructor value or the previous row's value.
        /// </summary>
        private AlphaGiaSp _tipoRegistro = new AlphaGiaSp("Tipo", 3, false, false, null);
        private NumericoCodigoIdentificacaoModel22 _cnpj = new NumericoCodigoIdentificacaoModel22("CNPJ", 14, true);
        private NumericoAnoMes _anoMesCompetencia = new NumericoAnoMes("Ano e Mes Competência da Declaração", true);
        private NumericoGiaSp _situacao = new NumericoGiaSp("Situação", 1, true, true, 0);
        private NumericoDataDctf2 _dataEvento = new NumericoDataDctf2("Data de Ocorrência do Evento", true);
        private NumericoCodigoIdentificacaoModel22 _grupo = new NumericoCodigoIdentificacaoModel22("Grupo", 2, true);
        private AlphaGiaSp _codReceita = new AlphaGiaSp("Codigo Receita", 6, false, false, null);
        private AlphaGiaSp _periodicidade = new AlphaGiaSp("Periodicidade", 1, false, false, null);
        private NumericoAnoDctf _periodoApurcaoAno = new NumericoAnoDctf("Período de Apuração", true);
        private AlphaGiaSp _periodoApurcaoMes = new AlphaGiaSp("Período de Apuração", 2, false, false, null);
        private NumericoMesDctf _periodoApurcaoDia = new NumericoMesDctf("Período de Apuração", true);
        private NumericoGiaSp _ordemEstabelecimento = new NumericoGiaSp("Ordem do Estabelecimento", 6, true, true, 0);
        private NumericoCodigoIdentificacaoModel22 _cnpjInc = new NumericoCodigoIdentificacaoModel22("CNPJ da Incorporação/Matrícula CEI", 14, true);
        private NumericoGiaSp _reservado1 = new NumericoGiaSp("Reservado", 1, true, true, 0);
        private NumericoGiaSp _valorCompensadoDebito = new NumericoGiaSp("Valor Compensado do Débito", 14, true, true, 2);
        private AlphaGiaSp _formalizacaoPedido = new AlphaGiaSp("Formalizacao do Pedido", 1, false, false, null);
        private AlphaGiaSp _numeroPerdComp = new AlphaGiaSp("Numero PerdComp", 24, false, false, null);
        private NumericoGiaSp _reservado2 = new NumericoGiaSp("Reservado", 10, true, true, 0);
        private readonly IDctfStore _dctfStore;
        private List<MovDctfRegistro> _movimentoRegistroDctfs;

        /// <summary>
        /// The record type is fixed to "R12" once here, because no row overwrites it.
        /// </summary>
        public RegistroR12(IDctfStore dctfStore)
        {
            _dctfStore = dctfStore;
            _tipoRegistro.Value = "R12";
            AddFields();
        }

        /// <summary>
        /// The order of these calls is the order of the columns in each written line, so reordering
        /// them changes the file layout.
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
            AddField(_periodoApurcaoMes);
            AddField(_periodoApurcaoDia);
            AddField(_ordemEstabelecimento);
            AddField(_cnpjInc);
            AddField(_reservado1);
            AddField(_valorCompensadoDebito);
            AddField(_formalizacaoPedido);
            AddField(_numeroPerdComp);
            AddField(_reservado2);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Movements with no compensation number are skipped, so an empty or all-blank list
            // writes no lines.
            foreach (var r in _movimentoRegistroDctfs.Where(c => !string.IsNullOrEmpty(c.NumeroDcomp))
                .ToList())
            {
                _cnpj.Value = _dctfStore.Estabelecimento.Cnpj.NoSimbols();
                _anoMesCompetencia.Value = _dctfStore.DataInicio;
                _situacao.Value = _dctfStore.DeclaracaoDebitoCreditoSetting.SituacaoId;
                // An original declaration leaves the event date empty, and any other situation
                // uses the period start date.
                if (_dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.Original)
                {
                    _dataEvento.Value = null;
                }
                else
                {
                    _dataEvento.Value = _dctfStore.DataInicio;
                }
                _grupo.Value = r.TipoRegistro;
                _codReceita.Value = r.CodigoReceita.NoSimbols();

                var periodo = DctfHelper.GetPeriodicidade(r.CodigoReceita);
                // A decendial revenue is written as "X", and other periodicities use their first
                // letter, so "Mensal" gives "M" and "Trimestral" gives "T".
                _periodicidade.Value = periodo == Constantes.Decendial ? "X" : periodo.Substring(0, 1);
                _periodoApurcaoAno.Value = r.PeriodoApuracao;

                // Only groups "09" and "03" carry an establishment order, and every other group
                // clears it so that no earlier row's value carries over.
                if (r.TipoRegistro.Equals("09") || r.TipoRegistro.Equals("03"))
                {
                    var codDominio = r.OrdemEstabelecimento;
                    _ordemEstabelecimento.Value = codDominio;
                }
                else
                {
                    _ordemEstabelecimento.Value = null;
                }

                // Only monthly and quarterly revenues get a month column, which the helper derives
                // from the period. Other periodicities clear the month, and the year is set the
                // same way in both branches.
                if (periodo == "Trimestral" || periodo == "Mensal")
                {
                    _periodoApurcaoAno.Value = r.PeriodoApuracao;
                    _periodoApurcaoMes.Value = DctfHelper.GetMesPeridiocidade(periodo, r.PeriodoApuracao);
                }
                else
                {
                    _periodoApurcaoAno.Value = r.PeriodoApuracao;
                    _periodoApurcaoMes.Value = null;
                }

                _valorCompensadoDebito.Value = r.ValorDebitoApuracao;
                _formalizacaoPedido.Value = r.TipoPedido;
                _numeroPerdComp.Value = r.NumeroDcomp;
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Stores the list that the overridden Append iterates, so this overload must be used
        /// before that override is called.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovDctfRegistro> receitas)
        {
            _movimentoRegistroDctfs = receitas;
            Append(stringBuilder);
        }
    }
}

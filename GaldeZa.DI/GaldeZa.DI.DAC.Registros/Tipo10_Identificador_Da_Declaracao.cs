/*
 * Builds record 10 of the DAC file, the declaration header, as a single line of sixteen fields.
 * The constructor registers the field objects with AddField and keeps the IParametroDac. Append
 * copies establishment, period, accountant and responsible-person data from those parameters into
 * the fields, then calls AppendLine once. The field objects live as long as the record, so each
 * Append call overwrites the values from the previous one.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo10_Identificador_Da_Declaracao : RegistroDac
    {
        private readonly IParametroDac _parametroDac;

        /// <summary>
        /// Mandatory by default: a null IE logs a warning and is written as an empty string. Any
        /// other value is reduced to its digits and left-padded with zeros to nine characters.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoDac _caceal =
            new NumericoCodigoIdentificacaoDac("INSCRICAO_ESTADUAL", 9);

        private readonly AlphaDac _cnpj =
            new AlphaDac("CNPJ", 14);

        private readonly AlphaDac _RazaoSocial =
            new AlphaDac("RAZAOSOCIAL", 40);

        private readonly NumericoPeriodoDac _periodoInicial =
            new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMM");

        private readonly NumericoPeriodoDac _periodoFinal =
            new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMM");

        /// <summary>
        /// DataInicio and DataFinal are each written twice: as yyyyMM in the period fields and as
        /// yyyyMMdd in these date fields.
        /// </summary>
        private readonly NumericoPeriodoDac _dataInicial =
            new NumericoPeriodoDac("DATA_INICIAL", true, "yyyyMMdd");

        private readonly NumericoPeriodoDac _dataFinal =
            new NumericoPeriodoDac("DATA_FINAL", true, "yyyyMMdd");

        private readonly AlphaDac _indicadorMovimento =
            new AlphaDac("INDICADOR_MOVIMENTO", 1);

        private readonly AlphaDac _faixaRecolhimento =
            new AlphaDac("FAIXA_RECOLHIMENTO", 2);

        private readonly NumericoCodigoIdentificacaoDac _quantRecEnquadramento =
            new NumericoCodigoIdentificacaoDac("QUANT_ENQUADRAMENTO", 2);

        private readonly AlphaDac _crcContador =
            new AlphaDac("CRC_CONTADOR", 10);

        private readonly NumericoCodigoIdentificacaoDac _cpfContador =
            new NumericoCodigoIdentificacaoDac("CPF_CONTADOR", 11);

        private readonly AlphaDac _nomeContador =
            new AlphaDac("NOME_CONTADOR", 40);

        private readonly NumericoCodigoIdentificacaoDac _cpfResponsavel =
            new NumericoCodigoIdentificacaoDac("CPF_RESPONSAVEL", 11);

        private readonly AlphaDac _nomeResponsavel =
            new AlphaDac("NOME_RESPONSAVEL", 40);

        private readonly AlphaDac _indicadorEncerramento =
            new AlphaDac("INDICADOR_ENCERRAMENTO", 1);

        public Tipo10_Identificador_Da_Declaracao(IParametroDac parametroDac) : base("10")
        {
            // Fields are registered before _parametroDac is stored. The parameters are first read
            // in Append.
            AddFieldS();
            SetFields();
            _parametroDac = parametroDac;
        }

        private void AddFieldS()
        {
            AddField(_caceal);

            AddField(_cnpj);

            AddField(_RazaoSocial);

            AddField(_periodoInicial);

            AddField(_periodoFinal);

            AddField(_dataInicial);

            AddField(_dataFinal);

            AddField(_indicadorMovimento);

            AddField(_faixaRecolhimento);

            AddField(_quantRecEnquadramento);

            AddField(_crcContador);

            AddField(_cpfContador);

            AddField(_nomeContador);

            AddField(_cpfResponsavel);

            AddField(_nomeResponsavel);

            AddField(_indicadorEncerramento);
        }

        private void SetFields()
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            IParametroDac parametros = _parametroDac;
            // Append needs Estabelecimento, Contabilista and Responsavel to be non-null, because
            // their members are read directly.
            Estabelecimento estabelecimento = _parametroDac.Estabelecimento;
            Contabilista contabilista = _parametroDac.Contabilista;
            Responsavel responsavel = _parametroDac.Responsavel;

            _caceal.Value = estabelecimento.IE;
            // AlphaDac removes '|' and control characters from the text, then cuts or right-pads
            // it with spaces to 14 characters.
            _cnpj.Value = estabelecimento.Cnpj.NoSimbols();
            _RazaoSocial.Value = estabelecimento.Nome;
            _periodoInicial.Value = parametros.DataInicio;
            _periodoFinal.Value = parametros.DataFinal;
            _dataInicial.Value = parametros.DataInicio;
            _dataFinal.Value = parametros.DataFinal;
            // "S" when the parameters hold at least one movement, otherwise "N".
            _indicadorMovimento.Value = parametros.Movimentos.Count > 0 ? "S" : "N";
            _faixaRecolhimento.Value = "00";
            // Goes into a two-character NumericoCodigoIdentificacaoDac, so a one-digit quantity is
            // padded with a leading zero.
            _quantRecEnquadramento.Value = parametros.QuantidadeEnquadramento;

            //Contabilistas da época
            _crcContador.Value = contabilista.Crc;
            _cpfContador.Value = contabilista.Cpf;
            _nomeContador.Value = contabilista.Nome;

            //Responsável
            _cpfResponsavel.Value = responsavel.CPF;
            _nomeResponsavel.Value = responsavel.Nome;


            //Encerramento de atividades
            _indicadorEncerramento.Value = parametros.EncerramentoAtividades;

            // Writes one line from the values assigned above.
            AppendLine(stringBuilder);
        }
    }
}

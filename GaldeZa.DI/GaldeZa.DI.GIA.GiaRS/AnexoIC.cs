/*
 * Writes the single X01C line that follows an X01 line when a CFOP has excluded amounts. Code 05,
 * the CFOP and the value come in through the constructor and stay fixed, and the specification is
 * left empty. Period dates, IE and a fresh sequence number are read from IParametroGiaRS only when
 * Append runs.
 */
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRS
{
    internal class AnexoIC : RegistroGiaRS, IRegistroMovimentoGia
    {
        private readonly IParametroGiaRS _parametroGiaRs;

        readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4, false, false, null);
        readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2, false, false, null);
        readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial");
        readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal");
        readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno");
        readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4);
        readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4, false, false, null);
        readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia  = new NumericoCodigoIdentificacaoGiaRS("Qtde Ocorrencias", 2);

        readonly NumericoCodigoIdentificacaoGiaRS _cfop = new NumericoCodigoIdentificacaoGiaRS("CFOP", 4);
        readonly NumericoGiaRS _codigo = new NumericoGiaRS("Codigo", 3);
        readonly NumericoGiaRS _valor = new NumericoGiaRS("Valor", 13, true, true, 2);
        readonly AlphaGiaRS _especificacao = new AlphaGiaRS("Especificacao", 60, false, false, null);

        public AnexoIC(IParametroGiaRS parametroGiaRs, string cfop, decimal valor) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            // The constants, the CFOP and the value are set before the fields are registered, and
            // nothing in this class changes them afterwards.
            SetCamposFixos( cfop, valor);
            AddFields();
        }

        private void AddFields()
        {
            AddField(_tP);
            AddField(_versao);
            AddField(_diaInicialMesReferencia);
            AddField(_diaFinalMesReferência);
            AddField(_mesEAnoDoMesReferencia);
            AddField(_iscricaoEstadual);
            AddField(_sequencia);
            AddField(_idRegistro);
            AddField(_qtdeOcorrencia);
            AddField(_cfop);
            AddField(_codigo);
            AddField(_valor);
            AddField(_especificacao);
        }

        private void SetCamposFixos(string cfop, decimal valor)
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X01C";
            _qtdeOcorrencia.Value = "01";
            _codigo.Value = "05";
            _cfop.Value = cfop;
            _valor.Value = valor;
            _especificacao.Value = string.Empty;
        }

        /// <summary>
        /// The movement list is ignored. This overload only satisfies IRegistroMovimentoGia and
        /// writes the same line as the parameterless Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos) => Append(stringBuilder);

        /// <summary>
        /// Each call draws a new sequence number from the shared parameter, so appending one
        /// instance twice gives two lines with different sequence values. AnexoI builds one
        /// instance per CFOP and appends it once.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
            _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
            _sequencia.Value = _parametroGiaRs.GetSequencial();
            AppendLine(stringBuilder);
        }
    }
}

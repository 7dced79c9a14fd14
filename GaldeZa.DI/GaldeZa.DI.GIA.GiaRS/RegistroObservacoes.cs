/*
 * Builds the OBS line of a GIA RS file. The constructor sets the constant field values, registers
 * the ten fields in the order they are written and adds the given movement records as children.
 * Each call to the two-argument Append copies the reference dates, the entity's IE and a sequence
 * number from the IParametroGiaRS into their fields, then writes one line through AppendLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class RegistroObservacoes : RegistroGiaRS, IRegistroMovimentoGia
    {
        private readonly IParametroGiaRS _parametroGiaRs;
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        public RegistroObservacoes(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentos = registroMovimentoGias;
            // SetCamposFixos can run before AddFields because field initializers run before the
            // constructor body; AddFields then fixes the column order of the line.
            SetCamposFixos();
            AddFields();
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        /// <summary>
        /// These calls set the order in which the fields appear in the output after REG; moving one
        /// shifts every later column.
        /// </summary>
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
            AddField(_observacoes);
        }

        /// <summary>
        /// The one-argument overload is blocked, so callers must use the overload that first fills
        /// the period and sequence values.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
            _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
            // The sequence is taken from the parameter object on every call rather than stored
            // here, so each written line gets whatever GetSequencial returns at that moment.
            _sequencia.Value = _parametroGiaRs.GetSequencial();
            // The occurrence count is fixed at 01 on every line.
            _qtdeOcorrencia.Value = "01";
            AppendLine(stringBuilder);
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "OBS";
            _observacoes.Value = 0m;
        }

        private readonly Campos.AlphaGiaRS _tP = new Campos.AlphaGiaRS("TP", 4);
        private readonly Campos.AlphaGiaRS _versao = new Campos.AlphaGiaRS("Versao", 2);
        private readonly Campos.NumericoDiaGiaRS _diaInicialMesReferencia = new Campos.NumericoDiaGiaRS("DiaInicial");
        private readonly Campos.NumericoDiaGiaRS _diaFinalMesReferência = new Campos.NumericoDiaGiaRS("DiaFinal");
        private readonly Campos.NumericoAnoGiaRS _mesEAnoDoMesReferencia = new Campos.NumericoAnoGiaRS("MesEAno");
        private readonly Campos.NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new Campos.NumericoCodigoIdentificacaoGiaRS("IE", 10);
        private readonly Campos.NumericoGiaRS _sequencia = new Campos.NumericoGiaRS("Sequencia", 4);
        private readonly Campos.AlphaGiaRS _idRegistro = new Campos.AlphaGiaRS("ID_Registro", 4);
        private readonly Campos.NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new Campos.NumericoCodigoIdentificacaoGiaRS("Qtde Ocorrencias", 2);
        private readonly Campos.NumericoCodigoIdentificacaoGiaRS _observacoes = new Campos.NumericoCodigoIdentificacaoGiaRS("Observacoes", 80);
    }
}

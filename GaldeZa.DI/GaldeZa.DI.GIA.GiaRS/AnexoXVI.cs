/*
 * Defines the X16 record layout of the GIA-RS file: fourteen fields, from the TP and period header
 * through Codigo_Natureza, Custos, Cod_Municipio and Valor_Servico. The constructor keeps the
 * parameter object and the child record list, fixes the record ID and registers the fields. Unlike
 * AnexoXV, the constructor assigns no other constant header value or period date, so those fields
 * keep whatever default their field classes give.
 */
using System.Collections.Generic;
using GaldeZa.Comum.Extensions;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoXVI : RegistroGiaRS, IRegistroMovimentoGia
    {
        #region Campos
        private readonly IParametroGiaRS _parametroGiaRs;
        /// <summary>
        /// Child records handed in by the caller; the reference is stored as given, not copied.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;

        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial", true);
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal", true);
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno", true);
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, isMandatory: true);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoGiaRS _codigoNatureza = new NumericoGiaRS("Codigo_Natureza", 2, scale: 2);
        private readonly NumericoGiaRS _atoDeclaratorio = new NumericoGiaRS("Ato_Declaratorio", 8,scale:2);
        private readonly NumericoGiaRS _custos = new NumericoGiaRS("Custos", 16,scale:2);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde_Ocorrencias", 2);
        private readonly NumericoGiaRS _codigoMunicipio = new NumericoGiaRS("Cod_Municipio", 3,scale:2);
        private readonly NumericoGiaRS _valorServico = new NumericoGiaRS("Valor_Servico", 16, scale: 2);
        #endregion

        public AnexoXVI(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) 
            : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentoGias = registroMovimentoGias;
            _idRegistro.Value = "X16";
            AddFields();
        }

        /// <summary>
        /// Registration follows the declaration order above and matches AnexoXV field for field up
        /// to ID_Registro, so both records share the same header part of the layout.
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
            AddField(_codigoNatureza);
            AddField(_atoDeclaratorio);
            AddField(_custos);
            AddField(_qtdeOcorrencia);
            AddField(_codigoMunicipio);
            AddField(_valorServico);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}

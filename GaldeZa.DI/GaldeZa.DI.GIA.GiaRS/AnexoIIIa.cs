/*
 * Builds the detail record of credits per state (UF) for a GiaRS declaration, made of fixed-width
 * fields that are declared once and reused. The constructor sets constant values, registers the
 * fields in record order and hands the movement records to the base as child records. Append then
 * groups the given movements by state and, for each state in order, refills the period, IE and
 * sequence fields from the shared parameters and zeroes the credit fields. The field objects are
 * shared, so each state group overwrites what the previous one set.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaRS.TabelasExternasGiaRs;
using GaldeZa.DI.GIA.GiaSP;

namespace GaldeZa.DI.GIA.GiaRS
{
    /// <summary>
    /// Registro X03A – Detalhamento da apuração, por UF, referente a créditos outorgado ou de bonificação e outras situações
    /// </summary>
    public class AnexoIIIa : RegistroGiaRS, IRegistroMovimentoGia
    {
        /// <summary>
        /// Source of the period dates, the entity IE and the sequence counter read on each Append
        /// pass.
        /// </summary>
        private readonly IParametroGiaRS _parametroGiaRs;
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        #region Campos

        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial");
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal");
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno");
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true, true, 0);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde Ocorrencias", 2);
        private readonly AlphaGiaRS _codigoBenificioFiscal = new AlphaGiaRS("Cod_Beneficio_Fiscal", 1);
        private readonly NumericoGiaRS _aB = new NumericoGiaRS("A/B", 9, true, true, 2);
        private readonly NumericoGiaRS _numeroAutorizacaoBonus = new NumericoGiaRS("Numero", 9, true, true, 2);
        private readonly NumericoGiaRS _numeroParcela = new NumericoGiaRS("Numero_Parcela", 2, true, true, 2);
        private readonly NumericoGiaRS _cgcOrigemBonus = new NumericoGiaRS("CGC_Origem_Bonus", 10, true, true, 2);
        private readonly NumericoGiaRS _valorCredito = new NumericoGiaRS("Valor_Credito", 13, true, true, 2);

        #endregion

        public AnexoIIIa(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentos = registroMovimentoGias;

            // Fixed values are set only here, and Append never overwrites TP, Versao, ID_Registro
            // or Qtde Ocorrencias, so they hold for every state group.
            SetCamposFixos();
            AddFields();

            // The list kept in _registroMovimentos is also passed to the base as child records,
            // converted to IRegistroGia.
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X03A";
            _qtdeOcorrencia.Value = "01";
        }

        /// <summary>
        /// Registration order here is the order in which the base record holds the fields.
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
            AddField(_codigoBenificioFiscal);
            AddField(_aB);
            AddField(_numeroAutorizacaoBonus);
            AddField(_numeroParcela);
            AddField(_cgcOrigemBonus);
            AddField(_valorCredito);
        }

        /// <summary>
        /// Only the overload that takes a movement list is supported; calling this one always
        /// throws NotSupportedException.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Grouping on an anonymous type with one member groups by Estado alone; for movements
            // with Estado "SP", "RS", "RS" this gives two groups, sorted as "RS" then "SP".
            var movimntosEstado = movimentos.GroupBy(c => new { c.Estado });
            var movimentosOrdenadoEstado = movimntosEstado.OrderBy(c=>c.Key.Estado).ToList();

            foreach (var movimentosGrupo in movimentosOrdenadoEstado)
            {
                if(movimentosGrupo.IsEmpty())
                    return;

                _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
                _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
                _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;

                _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
                // GetSequencial is called once per state group, so two states draw two sequence
                // values from the shared parameters.
                _sequencia.Value = _parametroGiaRs.GetSequencial();

                // The credit fields are reset to zero for each group, because the field objects
                // are shared across iterations and would otherwise keep the previous state's
                // values.
                _codigoBenificioFiscal.Value = 0m;
                _valorCredito.Value = 0m;

                _aB.Value = 0m;
                _numeroAutorizacaoBonus.Value = 0m;
                _numeroParcela.Value = 0m;
                _cgcOrigemBonus.Value = 0m;
                _valorCredito.Value = 0m;
            }
        }
    }
}

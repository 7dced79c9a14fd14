/*
 * Writes record 1200 lines, one for each entry of DIMPEscrituracao.DIMPRegistros1200, each
 * followed by the lines its injected children write from that entry's DIMPRegistros1220 list.
 * Which fields make up the line is decided once, in the constructor, from the bookkeeping's
 * CodigoVersao. Versions listed in ConstantesDIMP.VersaoAnterior get the eleven-field layout; all
 * others get the fourteen-field layout that appends NAT_OPER, IND_NAT_JUR and IND_TP_PIX. Append
 * then fills every field object on each pass, whichever layout was chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco1
{
    public class Registro1200 : Registro
    {
        private readonly IDIMPCargaDeDados _dimpCargaDeDados;
        private readonly List<IRegistroFilho> _registrosFilhos;


        //
        // Layout anterior
        //
        private readonly Alpha _codigoIdentificacaoInstituicaoParceira = new Alpha("COD_IP_PAR");
        private readonly Alpha _codigoCliente = new Alpha("COD_CLIENTE");
        private readonly Alpha _codigoMeioCaptura = new Alpha("COD_MCAPT");
        private readonly Alpha _nsu = new Alpha("NSU");
        private readonly Alpha _codigoAutorizacao = new Alpha("COD_AUT");
        private readonly Alpha _identificacaoTransacao = new Alpha("ID_TRANSAC");
        private readonly NumericoDataComFormatacao _dataOperacao = new NumericoDataComFormatacao("DT_OP", "yyyyMMdd");
        private readonly NumericoDataComFormatacao _dataCancelamento = new NumericoDataComFormatacao("DT_CANC", "yyyyMMdd");
        private readonly Numerico _tipoCancelamento = new Numerico("TIPO_CANC", 1);
        private readonly Numerico _valorOriginal = new Numerico("VL_ORIG", 18, true, false, 2);
        private readonly Numerico _valorCancelado = new Numerico("VL_CANC", 18, true, false, 2);


        //
        // Layout 1.0
        //
        private readonly Numerico _naturezaOperacao = new Numerico("NAT_OPER", 2);
        private readonly Alpha _naturezaJuridicaOrigemOperacao = new Alpha("IND_NAT_JUR", 1);
        private readonly Alpha _indicadorTipoPix = new Alpha("IND_TP_PIX", 1);

        /// <summary>
        /// _dimpCargaDeDados must be assigned before AdicionarCampos, because the layout choice
        /// reads its CodigoVersao. The version therefore has to be loaded before this object is
        /// built, and later changes to it do not alter the registered fields.
        /// </summary>
        public Registro1200(IDIMPCargaDeDados dimpCargaDeDados, List<IRegistroFilho> registrosFilhos) : base("1200")
        {
            _dimpCargaDeDados = dimpCargaDeDados;
            NewLineCharacter = "\r\n";

            _registrosFilhos = registrosFilhos;

            registrosFilhos.ForEach(c => Registros.Add(c));


            AdicionarCampos();

        }

        private void AdicionarCampos()
        {
            // The early return keeps the two layouts exclusive; without it the older fields would
            // be registered and then Layout10 would add them again.
            if (ConstantesDIMP.VersaoAnterior.Contains(_dimpCargaDeDados.DIMPEscrituracao.CodigoVersao))
            {
                LayoutAnterior();
                return;
            }

            Layout10();
        }

        private void LayoutAnterior()
        {
            AddField(_codigoIdentificacaoInstituicaoParceira);
            AddField(_codigoCliente);
            AddField(_codigoMeioCaptura);
            AddField(_nsu);
            AddField(_codigoAutorizacao);
            AddField(_identificacaoTransacao);
            AddField(_dataOperacao);
            AddField(_dataCancelamento);
            AddField(_tipoCancelamento);
            AddField(_valorOriginal);
            AddField(_valorCancelado);
        }
        
        /// <summary>
        /// Shares the first eleven fields, in the same order, with LayoutAnterior and adds three at
        /// the end, so the common columns keep their positions in both versions.
        /// </summary>
        private void Layout10()
        {
            AddField(_codigoIdentificacaoInstituicaoParceira);
            AddField(_codigoCliente);
            AddField(_codigoMeioCaptura);
            AddField(_nsu);
            AddField(_codigoAutorizacao);
            AddField(_identificacaoTransacao);
            AddField(_dataOperacao);
            AddField(_dataCancelamento);
            AddField(_tipoCancelamento);
            AddField(_valorOriginal);
            AddField(_valorCancelado);
            AddField(_naturezaOperacao);
            AddField(_naturezaJuridicaOrigemOperacao);
            AddField(_indicadorTipoPix);
        }

        /// <summary>
        /// chaveRegistroSuperior is ignored; an empty DIMPRegistros1200 writes no lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            foreach (var item in _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros1200)
            {
                _codigoIdentificacaoInstituicaoParceira.Value = item.CodigoInstituicaoParceira;
                _codigoCliente.Value = item.CodigoCliente;
                _codigoMeioCaptura.Value = item.CodigoMeioCaptura;
                _nsu.Value = item.NSU;
                _codigoAutorizacao.Value = item.CodigoAutorizacao;
                _identificacaoTransacao.Value = item.IdTransacao;
                _dataOperacao.Value = item.DataOperacao;
                _dataCancelamento.Value = item.DataCancelamento;
                _tipoCancelamento.Value = item.TipoCancelamento;
                _valorOriginal.Value = item.ValorOriginal;
                _valorCancelado.Value = item.ValorCancelado;
                // These three are assigned even under the older layout, where AdicionarCampos did
                // not register them.
                _naturezaOperacao.Value = item.NaturezaOperacao;
                // -1 stands for no value and gives an empty field, e.g. NaturezaJuridicaOrigem 1
                // is written "1" and -1 as ""; the next line applies the same rule to
                // IndicadorTipoPix.
                _naturezaJuridicaOrigemOperacao.Value = item.NaturezaJuridicaOrigem == -1 ? string.Empty : item.NaturezaJuridicaOrigem.ToString();
                _indicadorTipoPix.Value = item.IndicadorTipoPix == -1 ? string.Empty : item.IndicadorTipoPix.ToString();

                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosFilhos)
                {
                    // Each child receives only this entry's 1220 list, so its lines follow this
                    // 1200 line.
                    registroFilho.Append(stringBuilder, item.DIMPRegistros1220);
                }
            }
        }
    }
}

/*
 * Writes record 1115 lines for one 1110 entry, taking the DIMPRegistro1115 list its parent passes
 * in. Each element has its eleven fields loaded into shared field objects, with a few values
 * normalized on the way, and is written by AppendLine before its children receive its
 * DIMPRegistros1120 list. Nothing is written through the params overload, so lines appear only in
 * the nesting set up by the parent records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco1
{
    public class Registro1115 : Registro, IRegistroFilho
    {
        private readonly IDIMPCargaDeDados _dimpCargaDeDados;
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly Alpha _nsu = new Alpha("NSU");
        private readonly Alpha _codigoAutenticacao = new Alpha("COD_AUT");
        private readonly Alpha _idTransacao = new Alpha("ID_TRANSAC");
        private readonly Numerico _indicadorOperacaoSplitada = new Numerico("IND_SPLIT", 1);
        private readonly Alpha _bandeira = new Alpha("BANDEIRA", 2);
        private readonly Alpha _hora = new Alpha("HORA");
        private readonly Numerico _valor = new Numerico("VALOR", 18, true, false, 2);
        private readonly Numerico _naturezaOperacao = new Numerico("NAT_OPER", 2);
        private readonly Alpha _geo = new Alpha("GEO");
        private readonly Alpha _naturezaJuridicaOrigemOperacao = new Alpha("IND_NAT_JUR", 1);
        private readonly Alpha _indicadorTipoPix = new Alpha("IND_TP_PIX", 1);

        public Registro1115(IDIMPCargaDeDados dimpCargaDeDados, List<IRegistroFilho> registrosFilhos) : base("1115")
        {
            _dimpCargaDeDados = dimpCargaDeDados;
            NewLineCharacter = "\r\n";

            _registrosFilhos = registrosFilhos;

            registrosFilhos.ForEach(c => Registros.Add(c));

            AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            AddField(_nsu);
            AddField(_codigoAutenticacao);
            AddField(_idTransacao);
            AddField(_indicadorOperacaoSplitada);
            AddField(_bandeira);
            AddField(_hora);
            AddField(_valor);
            AddField(_naturezaOperacao);
            AddField(_geo);
            AddField(_naturezaJuridicaOrigemOperacao);
            AddField(_indicadorTipoPix);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            //Nada para fazer
        }

        /// <summary>
        /// As in 1110, registros must be a List&lt;DIMPRegistro1115&gt;; otherwise the as cast
        /// gives null and iteration throws.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var item in registros as List<DIMPRegistro1115>)
            {
                _nsu.Value = item.NSU;
                _codigoAutenticacao.Value = item.CodigoAutorizacao;
                _idTransacao.Value = item.IdTransacao;
                _indicadorOperacaoSplitada.Value = item.IndicadorOperacaoSplitada;
                // A brand of "00" is written as an empty field and any other value as is, e.g.
                // "00" gives "" while "03" stays "03"; a null BandeiraDoCartao throws
                // NullReferenceException at Equals.
                _bandeira.Value = !item.BandeiraDoCartao.Equals("00") ? item.BandeiraDoCartao : string.Empty;
                _hora.Value = item.Hora.NoSimbols();
                _valor.Value = item.Valor;
                _naturezaOperacao.Value = item.NaturezaOperacao;
                _geo.Value = item.GEO;
                // -1 marks an absent value and becomes an empty field; other numbers are written
                // with ToString, e.g. 2 becomes "2", in a field sized 1.
                _naturezaJuridicaOrigemOperacao.Value = item.IndicadorJuridicaOperacao == -1 ? string.Empty : item.IndicadorJuridicaOperacao.ToString();
                // Same -1 rule as the line above, applied to the Pix type indicator.
                _indicadorTipoPix.Value = item.IndicadorTipoPIX == -1 ? string.Empty : item.IndicadorTipoPIX.ToString();

                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosFilhos)
                {
                    registroFilho.Append(stringBuilder, item.DIMPRegistros1120);
                }
            }
        }
    }
}

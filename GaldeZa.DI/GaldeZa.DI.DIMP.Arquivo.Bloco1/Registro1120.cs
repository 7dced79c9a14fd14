/*
 * Writes the 1120 lines of the DIMP file, one per DIMPRegistro1120 item, each ending with CRLF.
 * The layout is chosen once in the constructor from the escrituração's CodigoVersao. Versions
 * listed in ConstantesDIMP.VersaoAnterior get ten fields; any other version gets the same ten plus
 * CPF_ORIGEM and ID_SELLER. Append then copies each item's properties into the field objects and
 * appends a line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco1
{
    public class Registro1120 : Registro, IRegistroFilho
    {
        private readonly IDIMPCargaDeDados _dimpCargaDeDados;
        private readonly List<IRegistroFilho> _registrosFilhos;


        //
        // Layout anterior
        //
        private readonly Alpha _ufDestinatario = new Alpha("UF_DEST", 2);
        private readonly Alpha _chaveNfe = new Alpha("CHAVE_NF", 44);
        private readonly Alpha _cnpjDest = new Alpha("CNPJ_DEST", 14);
        private readonly Alpha _cpfDest = new Alpha("CPF_DEST", 11);
        private readonly Alpha _idIdentificacao = new Alpha("ID_DEST");
        private readonly Alpha _chaveNfse = new Alpha("CHAVE_NFSE", 44);
        private readonly Alpha _chaveDce = new Alpha("CHAVE_DCE", 44);
        private readonly Alpha _ufOrigem = new Alpha("UF_ORIGEM", 2);
        private readonly Alpha _cnpjOrigem = new Alpha("CNPJ_ORIGEM", 14);
        private readonly Alpha _idPedido = new Alpha("ID_PEDIDO");


        //
        // Layout 1.0
        //
        private readonly Alpha _cpfOrigem = new Alpha("CPF_ORIGEM", 11);
        private readonly Alpha _idSeller = new Alpha("ID_SELLER");
       
        public Registro1120(IDIMPCargaDeDados dimpCargaDeDados) : base("1120")
        {
            _dimpCargaDeDados = dimpCargaDeDados;
            // Set in the constructor, so every line of this record ends with carriage return plus
            // line feed.
            NewLineCharacter = "\r\n";

            AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            // The version is read only at construction, so the layout chosen here holds for every
            // later Append on this instance.
            if (ConstantesDIMP.VersaoAnterior.Contains(_dimpCargaDeDados.DIMPEscrituracao.CodigoVersao))
            {
                LayoutAnterior();
                return;
            }

            Layout10();
        }

        private void LayoutAnterior()
        {
            AddField(_ufDestinatario);
            AddField(_chaveNfe);
            AddField(_cnpjDest);
            AddField(_cpfDest);
            AddField(_idIdentificacao);
            AddField(_chaveNfse);
            AddField(_chaveDce);
            AddField(_ufOrigem);
            AddField(_cnpjOrigem);
            AddField(_idPedido);
        }

        /// <summary>
        /// Identical to LayoutAnterior up to ID_PEDIDO, so the first ten columns line up in both
        /// layouts; the two extra fields come last.
        /// </summary>
        private void Layout10()
        {
            AddField(_ufDestinatario);
            AddField(_chaveNfe);
            AddField(_cnpjDest);
            AddField(_cpfDest);
            AddField(_idIdentificacao);
            AddField(_chaveNfse);
            AddField(_chaveDce);
            AddField(_ufOrigem);
            AddField(_cnpjOrigem);
            AddField(_idPedido);
            AddField(_cpfOrigem);
            AddField(_idSeller);
        }

        /// <summary>
        /// Writes nothing; lines come from the overload that receives the items.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            //Nada para fazer
        }
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {

            // The items must be a List<DIMPRegistro1120>. The as cast yields null for anything
            // else, and the foreach then throws NullReferenceException.
            foreach (var item in registros as List<DIMPRegistro1120>)
            {
                _ufDestinatario.Value = item.UFDest;
                _chaveNfe.Value = item.ChaveNF;
                _cnpjDest.Value = item.CNPJDest;
                _cpfDest.Value = item.CPFDest;
                _idIdentificacao.Value = item.IdDest;
                _chaveNfse.Value = item.ChaveNFSE;
                _chaveDce.Value = item.ChaveDCE;
                _ufOrigem.Value = item.UFOrigem;
                _cnpjOrigem.Value = item.CNPJOrigem;
                _idPedido.Value = item.IdPedido;
                // CPF_ORIGEM and ID_SELLER are filled even in the older layout, where they are not
                // among the fields registered for this record.
                _cpfOrigem.Value = item.CPFOrigem;
                _idSeller.Value = item.IdSeller;

                AppendLine(stringBuilder);
            }
        }
    }
}

/*
 * Builds the subtype "10" line. Append copies declaration settings, company data, the address, the
 * accountant's data and declaration flags from the IDiefPaStore into field objects, then calls
 * AppendLine with a callback. That callback hands the store's Movimentos to each
 * IRegistroMovimentoGia given to the constructor, so those child records write through the builder
 * supplied to the callback. The store is read only when Append runs, not in the constructor, so it
 * must hold the period's data by then.
 */
#region

using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DiefPA.Registros.Campos;
using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.General;
using GaldeZa.DI.GIA;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.Infra.Transactions;
using GaldeZa.Tipos;
using static GaldeZa.DI.DiefPA.DiefPaHelper;

#endregion

namespace GaldeZa.DI.DiefPA.Registros
{
    public class Registro10 : RegistroDiefPa
    {
        #region Fields

        /// <summary>
        /// Supplies every value Append writes; it is read again at each Append call, so changes
        /// made to the store between calls show up in the next output.
        /// </summary>
        private readonly IDiefPaStore _diefPaStore;
        /// <summary>
        /// Children that each get the store's Movimentos list inside the AppendLine callback, in
        /// list order; an empty list adds nothing from the callback.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        private readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2);
        private readonly NumericoGiaSp _periodicidade = new NumericoGiaSp("Periodicidade", 1, false, true, 0);
        private readonly DataPeriodoDiefPa _periodo = new DataPeriodoDiefPa("Período de Referência da Declaração");
        private readonly NumericoGiaSp _tipoDeclaracao = new NumericoGiaSp("tipo Declaracao", 2, false, true, 0);
        private readonly NumericoGiaSp _possuiMovimento = new NumericoGiaSp("possui Movimento", 1, false, true, 0);
        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9);
        private readonly NumericoCodigoIdentificacaoDief _cnpj = new NumericoCodigoIdentificacaoDief("CNPJ", 14);
        private readonly AlphaGiaSp _razaoSocial = new AlphaGiaSp("Razao Social", 130);
        private readonly AlphaGiaSp _nomeFantasia = new AlphaGiaSp("nome Fantasia", 130);
        private readonly AlphaGiaSp _tipoLogradouro = new AlphaGiaSp("tipo Logradouro", 05);
        private readonly AlphaGiaSp _nomeLogradouro = new AlphaGiaSp("nome Logradouro", 60);
        private readonly AlphaGiaSp _numeroImovel = new AlphaGiaSp("numero imovel", 8);
        private readonly AlphaGiaSp _complemento = new AlphaGiaSp("complemento", 30);
        private readonly AlphaGiaSp _bairro = new AlphaGiaSp("bairro", 30);
        private readonly NumericoGiaSp _codMunicipio = new NumericoGiaSp("Codigo Municipio", 6, true, true, 0);
        private readonly AlphaGiaSp _uf = new AlphaGiaSp("UF", 2);
        private readonly NumericoCodigoIdentificacaoDief _cep = new NumericoCodigoIdentificacaoDief("cep", 08);
        private readonly NumericoCodigoIdentificacaoDief _ddd = new NumericoCodigoIdentificacaoDief("ddd", 05);
        private readonly NumericoCodigoIdentificacaoDief _fone = new NumericoCodigoIdentificacaoDief("fone", 10);
        private readonly AlphaGiaSp _email = new AlphaGiaSp("email", 60);
        private readonly NumericoGiaSp _tipoTributacaoImposto = new NumericoGiaSp("tipo Tributacao Imposto", 1, false, true, 0);
        private readonly NumericoGiaSp _formaEscrituracaoImposto = new NumericoGiaSp("FormaEscrituracaoImposto", 1, false, true, 0);
        
        private readonly NumericoGiaSp _tipoContribuinte = new NumericoGiaSp("tipo contribuinte", 1, false, true, 0);
        private readonly NumericoGiaSp _anexoIIIDeclaracaoSemReceita = new NumericoGiaSp("Anexo III - Declaração Sem Receita", 1, false, true, 0);
        private readonly NumericoGiaSp _anexoIAnualDeclaracaoSemServico = new NumericoGiaSp("Anexo I (Anual)  Declaração Sem Serviço", 1, false, true, 0);
        private readonly AlphaGiaSp _crcContador = new AlphaGiaSp("CRC do Contador", 07);
        private readonly AlphaGiaSp _ufContador = new AlphaGiaSp("UF do Contador", 02);
        private readonly AlphaGiaSp _nomeContador = new AlphaGiaSp("Nome do Contado", 60);
        private readonly NumericoCodigoIdentificacaoDief _dddContador = new NumericoCodigoIdentificacaoDief("ddd do Contado", 05);
        private readonly NumericoCodigoIdentificacaoDief _foneContador =
            new NumericoCodigoIdentificacaoDief("fone do Contado", 10);
        
        private readonly AlphaGiaSp _emailContador = new AlphaGiaSp("email do Contado", 60);
        private readonly NumericoCodigoIdentificacaoDief _cfpCnpjContador = new NumericoCodigoIdentificacaoDief("_cfp_cnpj_Contador", 14);
        private readonly NumericoGiaSp _trocaMunicipio = new NumericoGiaSp("_trocaMunicipio", 1, false, true, 0);
        private readonly NumericoGiaSp _anexoVSemOperCartoesCredito = new NumericoGiaSp("Anexo V - Sem Operações com Cartões de Crédito/ Débito", 1, false, true, 0); 
        private readonly NumericoGiaSp _anexoIMensalDeclaracaoSemServico = new NumericoGiaSp("Anexo I (Mensal) - Declaração Sem Serviç", 1, false, true, 0); 
        
        #endregion

        #region Constructor

        /// <summary>
        /// The child list is kept for Append and also passed to the base class through AddRecords;
        /// AddFields runs first, so this record's own fields are registered before that call.
        /// </summary>
        public Registro10(IDiefPaStore diefPaStore, List<IRegistroMovimentoGia> registroMovimentoGia)
            : base("88")
        {
            _diefPaStore = diefPaStore;
            _registroMovimentos = registroMovimentoGia;
            AddFields();
            AddRecords(registroMovimentoGia);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Registers the field objects in this fixed sequence; Append later assigns to these same
        /// instances, so a field added here but never assigned in Append would keep its initial
        /// value.
        /// </summary>
        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_periodicidade);
            AddField(_periodo);
            AddField(_tipoDeclaracao);
            AddField(_possuiMovimento);
            AddField(_inscricaoEstadual);
            AddField(_cnpj);
            AddField(_razaoSocial);
            AddField(_nomeFantasia);
            AddField(_tipoLogradouro);
            AddField(_nomeLogradouro);
            AddField(_numeroImovel);
            AddField(_complemento);
            AddField(_bairro);
            AddField(_codMunicipio);
            AddField(_uf);
            AddField(_cep);
            AddField(_ddd);
            AddField(_fone);
            AddField(_email);
            AddField(_tipoTributacaoImposto);
            AddField(_formaEscrituracaoImposto);
            AddField(_tipoContribuinte);
            AddField(_anexoIIIDeclaracaoSemReceita);
            AddField(_anexoIAnualDeclaracaoSemServico);
            AddField(_crcContador);
            AddField(_ufContador);
            AddField(_nomeContador);
            AddField(_dddContador);
            AddField(_foneContador);
            AddField(_emailContador);
            AddField(_cfpCnpjContador);
            AddField(_trocaMunicipio);
            AddField(_anexoVSemOperCartoesCredito);
            AddField(_anexoIMensalDeclaracaoSemServico);


        }


        #endregion

        #region Overrides

        /// <summary>
        /// Every field is reassigned on each call, so the record carries no data from an earlier
        /// Append; the extra inner braces only open a block and change nothing.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            {
                // The subtype and the periodicity are constants: the subtype text is always "10"
                // and the periodicity always 1, whatever the store holds.
                _subtipoRegistro.Value = "10";
                _periodicidade.Value = 1;
                _periodo.Value = _diefPaStore.DataInicio;
                _tipoDeclaracao.Value = _diefPaStore.TipoDeclaracaoDiefEnum;
                _possuiMovimento.Value = _diefPaStore.PossuiMovimento;

                var entidade = _diefPaStore.Entidade;
                // Only the IE and the CNPJ are passed through NoSimbols; the names, address parts,
                // phone and e-mail below go into their fields as stored.
                _inscricaoEstadual.Value = entidade .IE.NoSimbols();
                _cnpj.Value = entidade.CNPJ.NoSimbols();
                _razaoSocial.Value = entidade.RazaoSocial;
                _nomeFantasia.Value = entidade.NomeFantasia;

                // TipoEndereco is a key looked up in DBGaldeZa; when no AddressType is found the
                // null-conditional falls back to an empty string, giving an empty street type
                // instead of an exception.
                var addressType = DBGaldeZa.GetByKey<AddressType>(entidade.TipoEndereco);

                var strEnderecoLogradouro = addressType?.Name ?? string.Empty;

                // Math.Min keeps Substring inside the name's length: "Avenida" becomes "Ave", a
                // two-letter name stays whole, and an empty name gives an empty value.
                _tipoLogradouro.Value = strEnderecoLogradouro.Substring(0, System.Math.Min(3, strEnderecoLogradouro.Length));
                _nomeLogradouro.Value = entidade.Endereco;
                _numeroImovel.Value = entidade.Numero;
                _complemento.Value = entidade.Complemento;
                _bairro.Value = entidade.Bairro;

                // The municipality code comes from the store's Estabelecimento, not from the
                // Entidade that supplies the rest of the address; its number is turned into text
                // and passed to GetMuncipioCode from DiefPaHelper, whose result is assigned to the
                // field.
                _codMunicipio.Value = GetMuncipioCode(_diefPaStore.Estabelecimento.CodigoMunicipio.ToString());

                _uf.Value = entidade.UF;
                _cep.Value = entidade.CEP;
                _ddd.Value = entidade.FoneDDD;
                _fone.Value = entidade.Fone;
                _email.Value = entidade.Email;
                _tipoTributacaoImposto.Value = _diefPaStore.TipoTributacaoDiefEnum;
                _formaEscrituracaoImposto.Value = _diefPaStore.FormaEscrituracaoDiefEnum;
               
                _tipoContribuinte.Value = _diefPaStore.TipoContribuinteDiefEnum;
                _anexoIIIDeclaracaoSemReceita.Value = _diefPaStore.AnexoIIIDeclaracaoSemReceitas;
                _anexoIAnualDeclaracaoSemServico.Value = _diefPaStore.AnexoIAnualDeclaracaoSemServico;

                // A single accountant object from the store's Contabilistas fills every accountant
                // field below.
                var contabilista = _diefPaStore.Contabilistas;

                // Symbols are stripped before SubstringOrEmpty(2,7) is applied, so its positions
                // count only the remaining characters.
                _crcContador.Value = contabilista.Crc.NoSimbols().SubstringOrEmpty(2,7);
                _ufContador.Value = contabilista.Uf;
                _nomeContador.Value = contabilista.Nome;
                _dddContador.Value = contabilista.FoneDDD;
                _foneContador.Value = contabilista.Fone;
                _emailContador.Value = contabilista.Email;
                // The CPF wins when it still has characters after NoSimbols; otherwise the CNPJ is
                // used. For example, a CPF of "123.456.789-00" gives "12345678900", while an empty
                // CPF falls through to the stripped CNPJ.
                _cfpCnpjContador.Value = !string.IsNullOrEmpty(contabilista.Cpf.NoSimbols())
                    ? contabilista.Cpf.NoSimbols()
                    : contabilista.Cnpj.NoSimbols();

                _trocaMunicipio.Value = _diefPaStore.TrocouMunicipio;
                _anexoVSemOperCartoesCredito.Value =_diefPaStore.AnexoVSemOperacoesCartaoCreditoDebito;
                _anexoIMensalDeclaracaoSemServico.Value = _diefPaStore.AnexoIMensalDeclaracaoSemServico;


                // Movimentos is read once and the same list is handed to every child.
                var movimentos = _diefPaStore.Movimentos;

                // The children write through stringBuilderChield, the builder AppendLine passes to
                // the callback, not directly through stringBuilder.
                AppendLine(stringBuilder, stringBuilderChield =>
                {
                    _registroMovimentos.ForEach(c => c.Append(stringBuilderChield, movimentos));
                });
                

            }
        }
        #endregion
    }
}

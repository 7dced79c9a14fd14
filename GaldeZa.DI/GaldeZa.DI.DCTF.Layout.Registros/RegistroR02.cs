/*
 * Writes the R02 line of the declaration, carrying the establishment's name, address and contact
 * data taken from the store. The constructor fixes the record type and the field order. Append
 * fills the fields when it runs and writes one line through AppendLine. Most text fields are
 * stripped of accents and symbols first. The municipality name comes from a store lookup by code.
 * The overload that takes a list only forwards to the single-argument Append, so both produce the
 * same line.
 */
using System.Collections.Generic;
using GaldeZa.DI.DCTF.Layout.Dados;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.Modelo22TextFile.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCTF.Layout.Registros
{
    public class RegistroR02 : RegistroDctf, IRegistroMovimentoDctf
    {
        /// <summary>
        /// Read on every Append, so the address and contact data reflect the store's state at write
        /// time.
        /// </summary>
        private readonly IDctfStore _dctfStore;
        private readonly AlphaGiaSp _tipoRegistro = new AlphaGiaSp("Tipo", 3);
        private readonly NumericoCodigoIdentificacaoModel22 _cnpj = new NumericoCodigoIdentificacaoModel22("CNPJ", 14, true);
        private readonly NumericoAnoMes _anoMesCompetencia = new NumericoAnoMes("Ano e Mes Competência da Declaração", true);
        private readonly NumericoGiaSp _situacao = new NumericoGiaSp("Situação", 1, true);
        private readonly NumericoDataDctf _dataEvento = new NumericoDataDctf("Data de Ocorrência do Evento", true);
        private readonly AlphaGiaSp _nomeEmpresarial = new AlphaGiaSp("Nome Empresarial", 115);
        private readonly NumericoGiaSp _reservado = new NumericoGiaSp("Reservado", 4, true);
        private readonly AlphaGiaSp _logradouro = new AlphaGiaSp("Logradouro", 40);
        private readonly AlphaGiaSp _numero = new AlphaGiaSp("Número", 6);
        private readonly AlphaGiaSp _complemento = new AlphaGiaSp("Complemento", 21);
        private readonly AlphaGiaSp _bairro = new AlphaGiaSp("Bairro", 20);
        private readonly AlphaGiaSp _municipio = new AlphaGiaSp("Município", 50);
        private readonly AlphaGiaSp _uf = new AlphaGiaSp("UF", 2);
        private readonly AlphaGiaSp _cep = new AlphaGiaSp("cep", 8);
        private readonly AlphaGiaSp _foneDdd = new AlphaGiaSp("DDD do Telefone", 4);
        private readonly AlphaGiaSp _fone = new AlphaGiaSp("Telefone", 9);
        private readonly AlphaGiaSp _faxDdd = new AlphaGiaSp("DDD do Fax", 4);
        private readonly AlphaGiaSp _fax = new AlphaGiaSp("Fax", 9);
        private readonly AlphaGiaSp _caixaPostal = new AlphaGiaSp("Caixa Postal", 6);
        private readonly AlphaGiaSp _ufCaixaPostal = new AlphaGiaSp("UF da Caixa Postal", 2);
        private readonly AlphaGiaSp _cepCaixaPostal = new AlphaGiaSp("CEP da Caixa Postal", 8);
        private readonly AlphaGiaSp _email = new AlphaGiaSp("Email", 40);
        private readonly AlphaGiaSp _reservado1 = new AlphaGiaSp("Reservado", 10);

        /// <summary>
        /// The record type is fixed once here because Append never changes it.
        /// </summary>
        public RegistroR02(IDctfStore dctfStore)
        {
            _dctfStore = dctfStore;
            _tipoRegistro.Value = "R02";
            AddFields();
        }

        /// <summary>
        /// The AddField order is the column order of the line. Moving a call shifts every field
        /// after it.
        /// </summary>
        private void AddFields()
        {
            AddField(_tipoRegistro);
            AddField(_cnpj);
            AddField(_anoMesCompetencia);
            AddField(_situacao);
            AddField(_dataEvento);
            AddField(_nomeEmpresarial);
            AddField(_reservado);
            AddField(_logradouro);
            AddField(_numero);
            AddField(_complemento);
            AddField(_bairro);
            AddField(_municipio);
            AddField(_uf);
            AddField(_cep);
            AddField(_foneDdd);
            AddField(_fone);
            AddField(_faxDdd);
            AddField(_fax);
            AddField(_caixaPostal);
            AddField(_ufCaixaPostal);
            AddField(_cepCaixaPostal);
            AddField(_email);
            AddField(_reservado1);
        }

        /// <summary>
        /// All assigned fields are set again on every call, so repeated calls write the same line
        /// while the store is unchanged.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            _cnpj.Value = _dctfStore.Estabelecimento.Cnpj.NoSimbols();
            // Competence and event dates here come from the store's DataInicio, not from the
            // declaration's DataInicial used by the header and R01.
            _anoMesCompetencia.Value = _dctfStore.DataInicio;
            // The situation code comes from the declaration settings, while the event-date choice
            // below tests the store's SituacaoDctfEnum.
            _situacao.Value = _dctfStore.DeclaracaoDebitoCreditoSetting.SituacaoId;
            // An original declaration gets a null event date. Any other situation writes
            // DataInicio itself, without moving it to the end of its month.
            if (_dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.TituloOriginal)
                _dataEvento.Value = null;
            else
                _dataEvento.Value = _dctfStore.DataInicio;
            // Accents are removed before symbols, so accented letters are turned into plain
            // letters rather than dropped.
            _nomeEmpresarial.Value = _dctfStore.Estabelecimento.Nome.NoAccents().NoSimbols();
            _logradouro.Value = _dctfStore.Estabelecimento.Endereco.NoAccents().NoSimbols();
            _numero.Value = _dctfStore.Estabelecimento.Numero.NoAccents().NoSimbols();
            _complemento.Value = _dctfStore.Estabelecimento.Complemento.NoAccents().NoSimbols();
            _bairro.Value = _dctfStore.Estabelecimento.Bairro.NoAccents().NoSimbols();
            // The municipality code is turned into a string for the store lookup, and the returned
            // name is cleaned like the address fields.
            _municipio.Value = _dctfStore.GetMunicipio(_dctfStore.Estabelecimento.CodigoMunicipio.ToString()).NoAccents().NoSimbols();
            _uf.Value = _dctfStore.Estabelecimento.UF;
            _cep.Value = _dctfStore.Estabelecimento.Cep.NoAccents().NoSimbols();
            _foneDdd.Value = _dctfStore.Estabelecimento.FoneDDD.NoAccents().NoSimbols();
            _fone.Value = _dctfStore.Estabelecimento.Fone.NoAccents().NoSimbols();
            _faxDdd.Value = _dctfStore.Estabelecimento.FaxDDD.NoAccents().NoSimbols();
            _fax.Value = _dctfStore.Estabelecimento.Fax.NoAccents().NoSimbols();
            // The email is written as stored, with no accent or symbol removal, since NoSimbols
            // could drop characters an address needs.
            _email.Value = _dctfStore.Estabelecimento.Email;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Lets this record be handled through IRegistroMovimentoDctf. The list argument is
        /// ignored.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovDctfRegistro> receitas)
        {
            Append(stringBuilder);
        }
    }
}

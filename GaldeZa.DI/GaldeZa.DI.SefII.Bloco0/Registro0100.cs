/*
 * Writes the "0100" accountant record. The constructor registers seventeen fields, and each Append
 * copies the store's Contabilistas object into them and writes one line. Columns come out in
 * AddFields order, not in field-declaration order, so NOME, COD_ASSIN, CNPJ, CPF and CRC lead the
 * line and FONE, FAX and EMAIL close it.
 */
using GaldeZa.DI.Sef.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SefII.Bloco0
{
    internal class Registro0100 : Registro
    {
        /// <summary>
        /// The store is read on each Append, and the single object in Contabilistas feeds every
        /// field.
        /// </summary>
        private readonly IStoreSef _parameterSef;
        private readonly Alpha _nome = new Alpha("NOME", 100, false, true);
        private readonly NumericoCodigoIdentificacao _cpf = new NumericoCodigoIdentificacao("CPF", 11, true);
        private readonly AlphaCodigoIndentificacao _crc = new AlphaCodigoIndentificacao("CRC", true); 
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14);
        private readonly NumericoCodigoIdentificacao _cep = new NumericoCodigoIdentificacao("CEP_CP", 8, true);
        private readonly Alpha _endereco = new Alpha("END", 60);
        private readonly Alpha _numero = new Alpha("NUM", 255);
        private readonly Alpha _complemento = new Alpha("COMPL", 60);
        private readonly Alpha _bairro = new Alpha("BAIRRO", 60);
        /// <summary>
        /// FONE and FAX are Numerico here, with width 10. They receive the phone strings after
        /// NoSimbols and NoSpaces.
        /// </summary>
        private readonly Numerico _fone = new Numerico("FONE", 10);
        private readonly Numerico _fax =  new Numerico("FAX", 10);
        private readonly Alpha _email = new Alpha("EMAIL", 255);
        private readonly Numerico _codigoMunicipio = new Numerico("COD_MUN", 7);
        private readonly Numerico _codAssin = new Numerico("COD_ASSIN", 3, true);

        private readonly NumericoCodigoIdentificacao _cepCp = new NumericoCodigoIdentificacao("CEP_CP", 8, true);
        private readonly NumericoCodigoIdentificacao _cp = new NumericoCodigoIdentificacao("CP", 8, true);
        private readonly Alpha _uf = new Alpha("UF", 2);

        public Registro0100(IStoreSef parameterSef) : base("0100")
        {
            _parameterSef = parameterSef;
            AddFields();
        }

        /// <summary>
        /// Moving a call here moves its column in the output. UF and COD_MUN sit between BAIRRO and
        /// CEP_CP.
        /// </summary>
        private void AddFields()
        {
            AddField<Alpha>(_nome);
            AddField<Numerico>(_codAssin);
            AddField<NumericoCodigoIdentificacao>(_cnpj);
            AddField<NumericoCodigoIdentificacao>(_cpf);
            AddField<AlphaCodigoIndentificacao>(_crc);
            AddField<NumericoCodigoIdentificacao>(_cep);
            AddField<Alpha>(_endereco);
            AddField<Alpha>(_numero);
            AddField<Alpha>(_complemento);
            AddField<Alpha>(_bairro);
            AddField<Alpha>(_uf);
            AddField<Numerico>(_codigoMunicipio);
            AddField<NumericoCodigoIdentificacao>(_cepCp);
            AddField<NumericoCodigoIdentificacao>(_cp);
            AddField<Numerico>(_fone);
            AddField<Numerico>(_fax);
            AddField<Alpha>(_email);
        }

        /// <summary>
        /// Every field is overwritten on each call, so no value carries over between lines. The
        /// extra arguments are not used.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var contabilista = _parameterSef.Contabilistas;
            _nome.Value = contabilista.Nome;
            _codAssin.Value = contabilista.CodigoFuncao;
            _cpf.Value = contabilista.Cpf;
            _crc.Value = contabilista.Crc;
            // Only CNPJ goes through GetNullIfIsEmpty, so an empty CNPJ becomes null while an
            // empty CPF is passed on as it is.
            _cnpj.Value = contabilista.Cnpj.GetNullIfIsEmpty();
            _cep.Value = contabilista.Cep;
            _endereco.Value = contabilista.Endereco;
            _numero.Value = contabilista.Numero;
            _complemento.Value = contabilista.Complemento;
            _bairro.Value = contabilista.Bairro;
            // CEP_CP and CP are always written without values from the store.
            _cepCp.Value = null;
            _cp.Value = null;
            _fone.Value = contabilista.Fone.NoSimbols().NoSpaces();
            _fax.Value = contabilista.Fax.NoSimbols().NoSpaces();
            _email.Value = contabilista.Email;
            _codigoMunicipio.Value = contabilista.CodigoMunicipio;
            _uf.Value = contabilista.Uf;

            // The line is written after all assignments, so it reflects the values set in this
            // call.
            AppendLine(stringBuilder);
        }
    }
}

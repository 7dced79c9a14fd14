/*
 * Writes one 0100 line per accountant in the store's Contabilistas, copying name, identifiers,
 * address and contact data into the record's fields; an empty list writes nothing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    class Registro0100 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _nome = new Alpha("NOME", 100, isMandatory: true);
        private readonly NumericoCodigoIdentificacao _cpf = new NumericoCodigoIdentificacao("CPF", 11);
        private readonly AlphaCodigoIndentificacao _crc = new AlphaCodigoIndentificacao("CRC");
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, false);
        private readonly NumericoCodigoIdentificacao _cep = new NumericoCodigoIdentificacao("CEP", 8);
        private readonly Alpha _endereco = new Alpha("END", 60);
        private readonly Alpha _numero = new Alpha("NUM", 255);
        private readonly Alpha _complemento = new Alpha("COMPL", 60);
        private readonly Alpha _bairro = new Alpha("BAIRRO", 60);
        private readonly Numerico _fone = new Numerico("FONE", 11, isMandatory: false);
        private readonly Numerico _fax = new Numerico("FAX", 11, isMandatory: false);
        private readonly Alpha _email = new Alpha("EMAIL", 255);
        private readonly Numerico _codigoMunicipio = new Numerico("COD_MUN", 7, isMandatory: false);

        public Registro0100(IContribStore storeContrib) : base("0100")
        {
            _storeContrib = storeContrib;

            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_nome);
            this.AddField(_cpf);
            this.AddField(_crc);
            this.AddField(_cnpj);
            this.AddField(_cep);
            this.AddField(_endereco);
            this.AddField(_numero);
            this.AddField(_complemento);
            this.AddField(_bairro);
            this.AddField(_fone);
            this.AddField(_fax);
            this.AddField(_email);
            this.AddField(_codigoMunicipio);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Field objects are shared across iterations, so SetContabilista must assign every
            // field each time or the previous accountant's value would carry into the next line.
            foreach (var item in _storeContrib.Contabilistas)
            {
                SetContabilista(item);

                AppendLine(stringBuilder);
            }
        }

        private void SetContabilista(Contabilista responsabel)
        {
            // Accents are stripped from name, street, complement and district, while number, email
            // and identifiers are passed as given.
            _nome.Value = responsabel.Nome.NoAccents();
            _cpf.Value = responsabel.Cpf;
            _crc.Value = responsabel.Crc;
            // An empty CNPJ becomes null through GetNullIfIsEmpty, so the field gets no value
            // rather than an empty string.
            _cnpj.Value = responsabel.Cnpj.GetNullIfIsEmpty();
            _cep.Value = responsabel.Cep;
            _endereco.Value = responsabel.Endereco.NoAccents();
            _numero.Value = responsabel.Numero;
            _complemento.Value = responsabel.Complemento.NoAccents();
            _bairro.Value = responsabel.Bairro.NoAccents();
            // FONE joins the area code and the number after NoSimbols and NoSpaces run on each
            // part, into one 11-digit numeric field; FAX gets the same cleanup without a prefix.
            _fone.Value = responsabel.FoneDDD.NoSimbols().NoSpaces() + responsabel.Fone.NoSimbols().NoSpaces();
            _fax.Value = responsabel.Fax.NoSimbols().NoSpaces();
            _email.Value = responsabel.Email;
            // The municipality code is copied as is into the 7-digit COD_MUN field.
            _codigoMunicipio.Value = responsabel.CodigoMunicipio;
        }

    }
}

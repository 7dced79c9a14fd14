/*
 * Writes one 0100 line for each accountant in the store's Contabilistas list. The constructor
 * keeps the store and registers thirteen field objects once. Append then reuses those same objects
 * and overwrites every value for each item before emitting the line, so nothing carries over from
 * the previous accountant. Name and address text goes through NoAccents before it is assigned.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    internal class Registro0100 : Registro
    {
        private IContribStore _storeContrib;
        private Alpha _nome = new Alpha("NOME", 100, false, true);
        private NumericoCodigoIdentificacao _cpf = new NumericoCodigoIdentificacao("CPF", 11, true); 
        private AlphaCodigoIndentificacao _crc = new AlphaCodigoIndentificacao("CRC", true);
        private NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, false);
        private NumericoCodigoIdentificacao _cep = new NumericoCodigoIdentificacao("CEP", 8 , true);
        private Alpha _endereco = new Alpha("END", 60, false);
        private Alpha _numero = new Alpha("NUM", 255, false);
        private Alpha _complemento = new Alpha("COMPL", 60, false);
        private Alpha _bairro = new Alpha("BAIRRO", 60, false);
        private Numerico _fone = new Numerico("FONE", 11, false, false);
        private Numerico _fax = new Numerico("FAX", 11, false, false);
        private Alpha _email = new Alpha("EMAIL", 255, false);
        private Numerico _codigoMunicipio = new Numerico("COD_MUN", 7, false, false);

        public Registro0100(IContribStore storeContrib)
            : base("0100")
        {
            _storeContrib = storeContrib;

            AddFields();
        }

        /// <summary>
        /// Each field object is registered here exactly once; after that only its Value changes.
        /// Keep this sequence in step with the record layout when adding or moving a field.
        /// </summary>
        private void AddFields()
        {
            AddField<Alpha>(_nome);
            AddField<NumericoCodigoIdentificacao>(_cpf);
            AddField<AlphaCodigoIndentificacao>(_crc);
            AddField<NumericoCodigoIdentificacao>(_cnpj);
            AddField<NumericoCodigoIdentificacao>(_cep);
            AddField<Alpha>(_endereco);
            AddField<Alpha>(_numero);
            AddField<Alpha>(_complemento);
            AddField<Alpha>(_bairro);
            AddField<Numerico>(_fone);
            AddField<Numerico>(_fax);
            AddField<Alpha>(_email);
            AddField<Numerico>(_codigoMunicipio);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var listContabilista = _storeContrib.Contabilistas;

            // With an empty Contabilistas list the loop body never runs and no 0100 line is
            // produced.
            foreach (var item in listContabilista)
            {
                _nome.Value = item.Nome.NoAccents();
                _cpf.Value = item.Cpf;
                _crc.Value = item.Crc;
                // Of the identification values, only the CNPJ goes through GetNullIfIsEmpty; CPF,
                // CRC and CEP are assigned as read.
                _cnpj.Value = item.Cnpj.GetNullIfIsEmpty();
                _cep.Value = item.Cep;
                _endereco.Value = item.Endereco.NoAccents();
                _numero.Value = item.Numero;
                _complemento.Value = item.Complemento.NoAccents();
                _bairro.Value = item.Bairro.NoAccents();
                // FONE joins the area code and the number, each first passed through NoSimbols and
                // NoSpaces. The field is declared with 11 positions, so the joined string is what
                // must fit.
                _fone.Value = (item.FoneDDD.NoSimbols().NoSpaces() + item.Fone.NoSimbols().NoSpaces());
                _fax.Value = (item.Fax.NoSimbols().NoSpaces());
                _email.Value = item.Email;
                _codigoMunicipio.Value = item.CodigoMunicipio;

                // Called once per accountant, after all thirteen assignments, so the line reflects
                // only that item's values.
                AppendLine(stringBuilder);
            }
        }
    }
}

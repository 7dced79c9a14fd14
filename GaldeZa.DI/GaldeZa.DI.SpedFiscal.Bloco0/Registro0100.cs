/*
 * Writes the accountant lines of record 0100 and then drives the other Bloco 0 records that are
 * written after them. The constructor builds the child records once, in a fixed order. It reads
 * the store's flags at that moment to decide whether 0221, 0300 (with its 0305 child) and 0500 are
 * included. Append first writes one 0100 line per accountant, refilling the same field objects
 * each time. It then asks each child, in list order, to write its own lines for the store's
 * establishment. All children share the one IFiscalStore passed in.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0100 : Sped.Registro
    {
        private readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// The same field objects are reused for every accountant line; SetContabilista assigns all
        /// thirteen before each AppendLine, so no value carries over from the previous accountant.
        /// </summary>
        private readonly Sped.Campos.Alpha _nome = new Sped.Campos.Alpha("NOME", 100, false, isMandatory: true);
        private readonly Sped.Campos.NumericoCodigoIdentificacao _cpf = new Sped.Campos.NumericoCodigoIdentificacao("CPF", 11, true);
        private readonly Sped.Campos.AlphaCodigoIndentificacao _crc = new Sped.Campos.AlphaCodigoIndentificacao("CRC", true);
        private readonly Sped.Campos.NumericoCodigoIdentificacao _cnpj = new Sped.Campos.NumericoCodigoIdentificacao("CNPJ", 14, false);
        private readonly Sped.Campos.NumericoCodigoIdentificacao _cep = new Sped.Campos.NumericoCodigoIdentificacao("CEP", 8, true);
        private readonly Sped.Campos.Alpha _endereco = new Sped.Campos.Alpha("END", 60, false, false);
        private readonly Sped.Campos.Alpha _numero = new Sped.Campos.Alpha("NUM", 10, false, false);
        private readonly Sped.Campos.Alpha _complemento = new Sped.Campos.Alpha("COMPL", 60, false, false);
        private readonly Sped.Campos.Alpha _bairro = new Sped.Campos.Alpha("BAIRRO", 60, false, false);
        private readonly Sped.Campos.Numerico _fone = new Sped.Campos.Numerico("FONE", 11, false, false);
        private readonly Sped.Campos.Numerico _fax = new Sped.Campos.Numerico("FAX", 11, false, false);
        private readonly Sped.Campos.Alpha _email = new Sped.Campos.Alpha("EMAIL", 255, false, false);
        private readonly Sped.Campos.Numerico _codigoMunicipio = new Sped.Campos.Numerico("COD_MUN", 7, false, false);
        /// <summary>
        /// Children are kept in the order they are added, and Append writes them in that order, so
        /// the position of each _registros.Add call sets where that record's lines appear in the
        /// output.
        /// </summary>
        private readonly List<Sped.IRegistroEstabelecimento> _registros = new List<Sped.IRegistroEstabelecimento>();

        public Registro0100(IFiscalStore fiscalStore) : base("0100")
        {
            _fiscalStore = fiscalStore;
            AddFields();
            // Registro0150 is given its own Registro0175 instance, built here with the same store,
            // which it writes after each participant line.
            _registros.Add(AddRecord<Registro0150>(new Registro0150(fiscalStore, new Registro0175(fiscalStore))));
            _registros.Add(AddRecord<Registro0190>(new Registro0190(fiscalStore)));
            // The item child list is built before Registro0200 so that the optional 0221 record
            // can be appended to it first.
            var registrosItem = new List<Sped.IRegistroItem>
            {
                new Registro0205(fiscalStore),
                new Registro0206(fiscalStore),
                new Registro0210(fiscalStore),
                new Registro0220(fiscalStore)
            };

            // The flag is read only here, at construction, so changing it afterwards does not
            // alter this instance's child list.
            if (_fiscalStore.GerarRegistro0221)
            {
                registrosItem.Add(new Registro0221(fiscalStore));
            }
            _registros.Add(AddRecord<Registro0200>(new Registro0200(fiscalStore, registrosItem)));

            // With BlocoG set, 0300 (carrying its 0305 child) goes between 0200 and 0400, and 0500
            // is added last by the second check below.
            if (fiscalStore.BlocoG)
            {
                var registrosFilhos = new List<Sped.IRegistroMovimentoFilho>
                {
                    new Registro0305(fiscalStore)
                };
                _registros.Add(AddRecord<Registro0300>(new Registro0300(fiscalStore, registrosFilhos)));
            }

            _registros.Add(AddRecord<Registro0400>(new Registro0400(fiscalStore)));
            _registros.Add(AddRecord<Registro0450>(new Registro0450(fiscalStore)));
            _registros.Add(AddRecord<Registro0460>(new Registro0460(fiscalStore)));

            if (fiscalStore.BlocoG)
            {
                _registros.Add(AddRecord<Registro0500>(new Registro0500(fiscalStore)));
            }
        }

        /// <summary>
        /// Each AddField call registers one field in the sequence shown; the matching assignments
        /// are in SetContabilista.
        /// </summary>
        private void AddFields()
        {
            AddField<Sped.Campos.Alpha>(_nome);
            AddField<Sped.Campos.NumericoCodigoIdentificacao>(_cpf);
            AddField<Sped.Campos.AlphaCodigoIndentificacao>(_crc);
            AddField<Sped.Campos.NumericoCodigoIdentificacao>(_cnpj);
            AddField<Sped.Campos.NumericoCodigoIdentificacao>(_cep);
            AddField<Sped.Campos.Alpha>(_endereco);
            AddField<Sped.Campos.Alpha>(_numero);
            AddField<Sped.Campos.Alpha>(_complemento);
            AddField<Sped.Campos.Alpha>(_bairro);
            AddField<Sped.Campos.Numerico>(_fone);
            AddField<Sped.Campos.Numerico>(_fax);
            AddField<Sped.Campos.Alpha>(_email);
            AddField<Sped.Campos.Numerico>(_codigoMunicipio);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With an empty accountant list no 0100 line is written, but the child records below
            // still run.
            foreach (var contabilista in _fiscalStore.Contabilistas)
            {
                SetContabilista(contabilista);
                AppendLine(stringBuilder);
            }

            // Every child receives the store's establishment as its key; the chaveRegistroSuperior
            // argument passed to this method is not used.
            foreach (var registro0150 in _registros)
            {
                registro0150.Append(stringBuilder, _fiscalStore.Estabelecimento);
            }
        }

        private void SetContabilista(Sped.Contabilista contabilista)
        {
            _nome.Value = contabilista.Nome;
            // An empty CPF or CNPJ becomes null rather than an empty string; the same is done for
            // CNPJ two lines down.
            _cpf.Value = contabilista.Cpf.IsEmpty() ? null : contabilista.Cpf;
            _crc.Value = contabilista.Crc;
            _cnpj.Value = contabilista.Cnpj.IsEmpty() ? null : contabilista.Cnpj;
            _cep.Value = contabilista.Cep;
            _endereco.Value = contabilista.Endereco;
            _numero.Value = contabilista.Numero;
            _complemento.Value = contabilista.Complemento;
            _bairro.Value = contabilista.Bairro;
            // The area code is joined to the number before cleanup, so both end up as one value in
            // FONE. Fax gets no area code prepended.
            _fone.Value = (contabilista.FoneDDD + contabilista.Fone).NoSimbols().NoSpaces();
            _fax.Value = contabilista.Fax.NoSimbols().NoSpaces();
            _email.Value = contabilista.Email;
            _codigoMunicipio.Value = contabilista.CodigoMunicipio;
        }
    }
}

/*
 * Writes one 0005 line with the establishment's complementary data, read from the fiscal store
 * each time Append runs. SetEntidade fills the nine field objects, and AppendLine from the base
 * class then writes their current values.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    /// <summary>
    /// Descrição: Dados Complementares da entidade.
    /// </summary>
    public class Registro0005 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _fantasia = new Alpha("FANTASIA", 60);
        private readonly NumericoCodigoIdentificacao _cep = new NumericoCodigoIdentificacao("CEP", 8, true);
        private readonly Alpha _endereco = new Alpha("END", 60);
        private readonly Alpha _numero = new Alpha("NUM", 10);
        private readonly Alpha _complemento = new Alpha("COMPL", 60);
        private readonly Alpha _bairro = new Alpha("BAIRRO", 60);
        private readonly Alpha _fone = new Alpha("FONE", 11);
        private readonly Alpha _fax = new Alpha("FAX", 11);
        private readonly Alpha _email = new Alpha("EMAIL", 255);

        public Registro0005(IFiscalStore fiscalStore) : base("0005")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        /// <summary>
        /// The base class receives the nine fields in the order they are registered here.
        /// </summary>
        private void AddFields()
        {
            AddField(_fantasia);
            AddField(_cep);
            AddField(_endereco);
            AddField(_numero);
            AddField(_complemento);
            AddField(_bairro);
            AddField(_fone);
            AddField(_fax);
            AddField(_email);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The fields must be filled before AppendLine, because it writes whatever values they
            // hold at that moment.
            SetEntidade(_fiscalStore.Estabelecimento);
            AppendLine(stringBuilder);
        }

        private void SetEntidade(Estabelecimento estabelecimento)
        {
            _fantasia.Value = estabelecimento.Fantasia;
            _cep.Value = estabelecimento.Cep;
            _endereco.Value = estabelecimento.Endereco;
            _numero.Value = estabelecimento.Numero;
            _complemento.Value = estabelecimento.Complemento;
            _bairro.Value = estabelecimento.Bairro;
            // The area code and number are joined before cleanup. string.Concat treats a null part
            // as empty, so FoneDDD "11" with Fone "33334444" gives "1133334444", and a null
            // FoneDDD gives just the number. FAX is built the same way.
            _fone.Value = string.Concat(estabelecimento.FoneDDD, estabelecimento.Fone).NoSimbols().NoAccents();
            _fax.Value = string.Concat(estabelecimento.FaxDDD, estabelecimento.Fax).NoSimbols().NoAccents();
            _email.Value = estabelecimento.Email;
        }
    }
}

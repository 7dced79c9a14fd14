/*
 * Writes the BRPDE lines for beneficiaries abroad, each one followed by the lines of its child
 * records. The caller passes the revenue movements to Append(stringBuilder, receitas), which
 * stores them and calls the parameterless Append. That method groups them by foreign id and
 * country, fills the fields and writes one BRPDE line per group. It then passes only that group's
 * movements to each child record in list order, so the payment lines follow their beneficiary.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    /// <summary>
    /// Registro BRPDE: cada beneficiário residente no exterior (pelo NIF, o IdEstrangeiro do movimento) da receita
    /// que o RPDE abre, com o código do país, seguido dos seus pagamentos (VRPDE).
    /// </summary>
    public class BeneficiarioExterior : RegistroDirf, IRegistroMovimentoDirf
    {
        /// <summary>
        /// Holds the child records. They are also registered with AddRecords, and each one is
        /// written once per beneficiary group.
        /// </summary>
        private readonly List<IRegistroMovimentoDirf> _registroMovimentoDirfs;
        private readonly IDirfStore _dirfStore;
        /// <summary>
        /// Set only by Append(stringBuilder, receitas). Calling the parameterless Append before
        /// that would make GroupBy run on null.
        /// </summary>
        private List<MovimentoDirf> _listReceitas;

        /// <summary>
        /// The fifth argument presets the value to "BRPDE". The third and fourth are isFixed and
        /// isMandatory, so only the name field (_nome) is mandatory here.
        /// </summary>
        private readonly Alpha _registro = new Alpha("BRPDE", 5, false, false, "BRPDE");
        private readonly Alpha _tipoBeneficiario = new Alpha("Indicador de beneficiario", 1, false, false);
        private readonly Alpha _pais = new Alpha("Codigo do pais", 3, false, false);
        private readonly Alpha _nif = new Alpha("NIF", 30, false, false);
        private readonly Alpha _dispensadoNif = new Alpha("Beneficiario dispensado do NIF", 1, false, false);
        private readonly Alpha _paisSemNif = new Alpha("Pais nao exige NIF", 1, false, false);
        private readonly Alpha _cpfCnpj = new Alpha("CPF/CNPJ", 14, false, false);
        private readonly Alpha _nome = new Alpha("Nome", 150, false, true);
        private readonly Alpha _relacao = new Alpha("Relacao fonte pagadora", 3, false, false);
        private readonly Alpha _rua = new Alpha("Rua", 60, false, false);
        private readonly Alpha _complemento = new Alpha("Complemento", 25, false, false);
        private readonly Alpha _numero = new Alpha("Numero", 6, false, false);
        private readonly Alpha _bairro = new Alpha("Bairro", 20, false, false);
        private readonly Alpha _codigoPostal = new Alpha("Codigo postal", 10, false, false);
        private readonly Alpha _cidade = new Alpha("Cidade", 40, false, false);
        private readonly Alpha _estado = new Alpha("Estado", 40, false, false);
        private readonly Alpha _telefone = new Alpha("Telefone", 15, false, false);

        public BeneficiarioExterior(List<IRegistroMovimentoDirf> registroMovimentoDirfs, IDirfStore dirfStore)
        {
            _registroMovimentoDirfs = registroMovimentoDirfs;
            _dirfStore = dirfStore;

            // Fields are added in the order they appear in the line, so reordering this array
            // changes the layout of the output.
            foreach (var campo in new[] { _registro, _tipoBeneficiario, _pais, _nif, _dispensadoNif, _paisSemNif, _cpfCnpj, _nome, _relacao, _rua, _complemento, _numero, _bairro, _codigoPostal, _cidade, _estado, _telefone })
            {
                AddField(campo);
            }

            AddRecords(registroMovimentoDirfs.ToList<IRegistroDirf>());
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // A NIF that appears with two countries produces two BRPDE lines. Groups are ordered
            // by NIF with the default string ordering.
            foreach (var beneficiario in _listReceitas.GroupBy(c => new { c.IdEstrangeiro, c.Pais }).OrderBy(c => c.Key.IdEstrangeiro).ToList())
            {
                // A null country list is treated as empty, so the country lookup then fails and
                // the raw code is used.
                var pais = (_dirfStore.Paises ?? new List<Obberel.DI.B1.Countries.Country>()).FirstOrDefault(c => c.Code == beneficiario.Key.Pais);
                var semNif = string.IsNullOrEmpty(beneficiario.Key.IdEstrangeiro);

                // Os pagamentos ao exterior vêm das notas de entrada: o beneficiário é a pessoa jurídica que as emitiu, sem relação com a fonte pagadora (500).
                _tipoBeneficiario.Value = "2";
                // Uses the country's CntCodNum when a country matches and that value is not empty;
                // otherwise it writes the movement's own country code as is.
                _pais.Value = pais != null && !string.IsNullOrEmpty(pais.CntCodNum) ? pais.CntCodNum : beneficiario.Key.Pais;
                _nif.Value = beneficiario.Key.IdEstrangeiro;
                _dispensadoNif.Value = false.TrueOrFalse();
                // An empty or null foreign id marks the country as one that does not require a
                // NIF. The dispensed flag above is always false.
                _paisSemNif.Value = semNif.TrueOrFalse();
                // When the group's movements have different names, Max picks the greatest one in
                // string order, and accents and symbols are then stripped from it.
                _nome.Value = beneficiario.Select(c => c.CardName).Max().NoAccents().NoSimbols();
                _relacao.Value = "500";

                AppendLine(stringBuilder);

                // Materialised once so that every child record receives the same list, holding
                // only this group's movements.
                var movimentos = beneficiario.ToList();

                foreach (var registroMovimentoDirf in _registroMovimentoDirfs)
                {
                    registroMovimentoDirf.Append(stringBuilder, movimentos);
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
        {
            _listReceitas = receitas;
            Append(stringBuilder);
        }

        /// <summary>
        /// This overload writes nothing.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] parametro)
        {
        }
    }
}

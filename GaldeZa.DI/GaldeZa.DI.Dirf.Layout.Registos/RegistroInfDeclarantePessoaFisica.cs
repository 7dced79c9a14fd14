/*
 * Writes the DECPF line for an individual declarant, using the establishment and the DIRF period
 * from the store. Fields are registered in line order in the constructor, and Append refreshes
 * their values from the store before writing. The movement list passed to the interface overload
 * is ignored.
 */
using System.Collections.Generic;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    /// <summary>Registro DECPF: o declarante pessoa física (a entidade com CPF e sem CNPJ) e os indicadores do período da DIRF.</summary>
    public class RegistroInfDeclarantePessoaFisica : RegistroDirf, IRegistroMovimentoDirf
    {
        private readonly IDirfStore _dirfStore;

        private readonly Alpha _info = new Alpha("Info", 5, false, false);

        /// <summary>
        /// The CPF uses the GIA-SP identification field type, with length 11, and is mandatory.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoGiaSp _cpf = new NumericoCodigoIdentificacaoGiaSp("CPF", 11, true);

        private readonly Alpha _nome = new Alpha("NOME", 60, false, true);

        private readonly Alpha _notarial = new Alpha("Titulares de serviços notariais", 1, false, false);

        private readonly Alpha _planoSaude = new Alpha("Plano Saude", 1, false, false);

        private readonly Alpha _exterior = new Alpha("Exterior", 1, false, false);

        private readonly Alpha _situacao = new Alpha("Situacao", 1, false, false);

        private readonly NumericoDataDirf _data = new NumericoDataDirf("Data evento");

        public RegistroInfDeclarantePessoaFisica(IDirfStore dirfStore)
        {
            _dirfStore = dirfStore;
            // The record code is set once here, because it is fixed for every line.
            _info.Value = "DECPF";

            AddField(_info);
            AddField(_cpf);
            AddField(_nome);
            AddField(_notarial);
            AddField(_planoSaude);
            AddField(_exterior);
            AddField(_situacao);
            AddField(_data);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var dirfPeriodo = _dirfStore.DirfPeriodo;

            // Strips symbols and spaces, so a formatted CPF ends up with its digits only.
            _cpf.Value = _dirfStore.Estabelecimento.Cpf.NoSimbols().NoSpaces();
            // The name is upper-cased before symbols and accents are removed.
            _nome.Value = _dirfStore.Estabelecimento.Nome.ToUpper().NoSimbols().NoAccents();
            // The notarial-services flag is always written as false; the other three flags come
            // from the period.
            _notarial.Value = false.TrueOrFalse();
            _planoSaude.Value = dirfPeriodo.PagamentoPlanoSaude.TrueOrFalse();
            _exterior.Value = dirfPeriodo.ResidentesExterior.TrueOrFalse();
            _situacao.Value = dirfPeriodo.SituacaoEspecial.TrueOrFalse();
            // The event date is filled only when the special situation flag is set; otherwise it
            // is null.
            _data.Value = dirfPeriodo.SituacaoEspecial ? dirfPeriodo.DataEvento : null;

            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
        {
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

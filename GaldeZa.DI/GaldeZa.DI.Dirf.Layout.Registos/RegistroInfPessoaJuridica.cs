/*
 * Writes one line describing the declaring legal entity, taken entirely from the period data in
 * IDirfStore. The constructor registers the fields and fixes the first one to "DECPJ". Each Append
 * call refills the other fields from DirfPeriodo and writes a single line. The overload that takes
 * a movement list ignores the list, so the line comes out the same wherever it is called in the
 * record tree.
 */
using System.Collections.Generic;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    public class RegistroInfPessoaJuridica : RegistroDirf, IRegistroMovimentoDirf
    {
        private readonly IDirfStore _dirfStore;

        private readonly Alpha _info = new Alpha("Info", 5, false, false);

        private readonly NumericoCodigoIdentificacaoGiaSp _cnpj = new NumericoCodigoIdentificacaoGiaSp("CNPJ", 14, true);
        
        private readonly Alpha _nome = new Alpha("NOME", 150, false, true);
        
        private readonly Numerico _natureza = new Numerico("Natureza", 1, true);

        private readonly NumericoCodigoIdentificacaoGiaSp _cpf = new NumericoCodigoIdentificacaoGiaSp("Cpf", 11, true);
        
        private readonly Alpha _socio = new Alpha("Socio", 1, false, false);
        
        private readonly Alpha _decisalJudicial = new Alpha("Decisao Juducial", 1, false, false);
        
        private readonly Alpha _administradora = new Alpha("Admin", 1, false, false);
        
        private readonly Alpha _exterior = new Alpha("Exterior", 1, false, false);
        
        private readonly Alpha _planoSaude = new Alpha("Plano Saude", 1, false, false);
        
        private readonly Alpha _indSiafi = new Alpha("Indicador Siaf", 1, false, false);

        private readonly Alpha _indFundPubDireitoPrivado = new Alpha("Indicador de fundação pública de direito privado", 1, false, false);

        private readonly Alpha _olimpiada = new Alpha("Olimpiada", 1, false, false);
        
        private readonly Alpha _situacao = new Alpha("Situacao", 1, false, false);

        private readonly NumericoDataDirf _data = new NumericoDataDirf("Data evento", true);

        public RegistroInfPessoaJuridica(IDirfStore dirfStore)
        {
            _dirfStore = dirfStore;

            AddFields();

            _info.Value = "DECPJ";
        }

        private void AddFields()
        {
            AddField(_info);
            AddField(_cnpj);
            AddField(_nome);
            AddField(_natureza);
            AddField(_cpf);
            AddField(_socio);
            AddField(_decisalJudicial);
            AddField(_administradora);
            AddField(_exterior);
            AddField(_planoSaude);
            AddField(_indSiafi);
            AddField(_indFundPubDireitoPrivado);
            AddField(_situacao);
            AddField(_data);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var dirfPeriodo = _dirfStore.DirfPeriodo;

            // CNPJ and CPF are stripped of symbols before going into numeric fields of 14 and 11
            // positions. The name is also uppercased and has its accents removed before it fills
            // the 150-character field.
            _cnpj.Value = dirfPeriodo.Cnpj.NoSimbols();
            _nome.Value = dirfPeriodo.NomeEmpresa.ToUpper().NoSimbols().NoAccents();
            _natureza.Value = dirfPeriodo.NaturezaId;
            _cpf.Value = dirfPeriodo.CpfResponsavelCnpj.NoSimbols();
            // Each boolean flag of the period is turned into its one-character form by
            // TrueOrFalse.
            _socio.Value = dirfPeriodo.SocioOstensivo.TrueOrFalse();
            _decisalJudicial.Value = dirfPeriodo.DepositarioCreditoDecisaojudicial.TrueOrFalse();
            _administradora.Value = dirfPeriodo.FundoClubeInvestimento.TrueOrFalse();
            _exterior.Value = dirfPeriodo.ResidentesExterior.TrueOrFalse();
            _planoSaude.Value = dirfPeriodo.PagamentoPlanoSaude.TrueOrFalse();
            // These two indicators are not read from the period: both are always written in their
            // false form.
            _indSiafi.Value = false.TrueOrFalse();
            _indFundPubDireitoPrivado.Value = false.TrueOrFalse();
            _situacao.Value = dirfPeriodo.SituacaoEspecial.TrueOrFalse();
            // The event date is filled only when SituacaoEspecial is true. Otherwise it is set to
            // null, so a date left on the period is not written when there is no special
            // situation.
            _data.Value = dirfPeriodo.SituacaoEspecial ? dirfPeriodo.DataEvento : null;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Implements the movement-record interface, but the movements are not used: the line
        /// depends only on the period data.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
        {
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] parametro)
        {

        }
    }
}

/*
 * Writes one line for each auditor listed in the store's SPED parameters. The set of fields and
 * their order are chosen once in the constructor from the layout version.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Dominio.SpedContabil;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoJ
{
    public class RegistroJ935 : Registro
    {
        private IContabilStore _contabilStore;

        private readonly Alpha NOME_AUDITOR = new Alpha("NOME_AUDITOR", 255);
        private readonly Alpha COD_CVM_AUDITOR = new Alpha("COD_CVM_AUDITOR");
        private readonly Alpha NI_CPF_CNPJ = new Alpha("NI_CPF_CNPJ");

        public RegistroJ935(IContabilStore contabilStore) : base("J935")
        {
            _contabilStore = contabilStore;

            AddFields(contabilStore);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With no auditors, nothing is written. Each pass overwrites all three fields before
            // AppendLine, so no value carries over from the previous auditor.
            foreach (var auditor in _contabilStore.ParametroSpedContabil.ParametroSpedContabilAuditores)
            {
                NOME_AUDITOR.Value = auditor.NomeAuditor;
                COD_CVM_AUDITOR.Value = auditor.RegistroCVM;
                // The CNPJ/CPF is passed through NoSimbols before it is stored in the field.
                NI_CPF_CNPJ.Value = auditor.CnpjCpf.NoSimbols();
                AppendLine(stringBuilder);
            }
        }

        private void AddFields(IContabilStore contabilStore)
        {
            // Layout6 and earlier get the name and CVM code. Layout7 and later put NI_CPF_CNPJ
            // first, ahead of those two. A value that meets neither test leaves the record with no
            // fields registered.
            if (contabilStore.CodigoLayoutEcd <= VersaoECDLayoutEnum.Layout6)
            {
                AddFields2LayoutAPartir2017();
            }
            else if (contabilStore.CodigoLayoutEcd >= VersaoECDLayoutEnum.Layout7)
            {
                AddFields2LayoutAPartir2018();
            }
        }

        private void AddFields2LayoutAPartir2017()
        {
            this.AddField(NOME_AUDITOR);
            this.AddField(COD_CVM_AUDITOR);
        }

        private void AddFields2LayoutAPartir2018()
        {
            this.AddField(NI_CPF_CNPJ);
            this.AddField(NOME_AUDITOR);
            this.AddField(COD_CVM_AUDITOR);
        }
    }
}

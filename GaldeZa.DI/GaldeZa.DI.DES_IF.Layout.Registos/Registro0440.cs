/*
 * Writes the DES-IF "0440" lines that show ISSQN figures. The entries come from the period held in
 * the injected store. The constructor registers one field object per column with the base record.
 * Append then groups the period's desIfRegistro0440 entries, loads each group's totals into those
 * same field objects, and emits one line per group. The running line number lives on the store, so
 * numbering continues across everything written through it.
 */
using System.Collections.Generic;
using GaldeZa.Tipos;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    /// <summary>
    /// Carries one instance of each column. Each output line is produced by overwriting these
    /// values and calling AppendLine, so an instance holds only the most recently written line.
    /// </summary>
    public class Registro0440_Demonstrativo_do_ISSQN : RegistroDesIf, IRegistroMovimentoDesIf
    {
        /// <summary>
        /// Source of the period data and of the shared NumeroDaLinha counter that Append
        /// increments.
        /// </summary>
        private readonly IDesIfStore _desIfStore;
        private readonly Alpha numeroLinha = new Alpha("Número sequencial que identifica a linha do arquivo", 8);
        private readonly Alpha reg = new Alpha("Texto fixo contendo 0400", 4);
        private readonly Alpha CNPJ = new Alpha("Identificação da dependência composta dos 6 últimos algarismos do CNPJ", 6);
        private readonly Alpha Cod_Trib_DES_IF = new Alpha("Código de tributação DES-IF", 9);
        private readonly NumericoRegistroDesIf Rece_Decl_Cnso = new NumericoRegistroDesIf("Somatório de Rece_Decl do Registro de Demonstrativo da Apuração da Receita Tributável e do ISSQN Mensal", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Dedu_Rece_Decl_Sub_Titu = new NumericoRegistroDesIf("Valor total da dedução por subtítulo em R$.", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Dedu_Rece_Decl_Cnso = new NumericoRegistroDesIf("Valor de dedução da receita declarada conforme tipo de consolidação da apuração de ISSQN, em R$.", 16, true, true, 2);
        private readonly Alpha Desc_Dedu = new Alpha("Identificação das deduções da receita declarada (descrição e valor em R$)", 255);
        private readonly NumericoRegistroDesIf Base_Calc = new NumericoRegistroDesIf("Valor diferença (Rece_Decl_Cnso - Dedu_Rece_Decl_Cnso - Dedu_Rece_Decl_Sub_Titu) em R$.", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Aliq_ISSQN = new NumericoRegistroDesIf("Alíquota que se aplica à base de cálculo.", 5, true, true, 2);
        private readonly NumericoRegistroDesIf Valr_ISSQN_Devd = new NumericoRegistroDesIf("Resultado do cálculo: (Base_Calc vezes a Aliq_ISSQN dividida por 100 (cem)), em R$.", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Valr_ISSQN_Retd = new NumericoRegistroDesIf("Valor mensal total do ISSQN retido por subtítulo, em R$, conforme tipo de consolidação adotado.", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Inct_Fisc_Sub_Titu = new NumericoRegistroDesIf("Valor total do incentivo fiscal por Subtítulo em R$.", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Inct_Fisc = new NumericoRegistroDesIf("Valor do incentivo fiscal em razão do tipo de por consolidação adotado, em R$.", 16, true, true, 2);
        private readonly Alpha Desc_Inct_Fisc = new Alpha("Discriminação da fundamentação legal do incentivo fiscal (descrição e valor em R$)", 255);
        private readonly NumericoRegistroDesIf Valr_A_Cmpn = new NumericoRegistroDesIf("Valor do crédito para abater no pagamento do imposto devido, em R$.", 16, true, true, 2);
        private readonly Alpha Cmpe_Orig_Cred = new Alpha("Competência do crédito a ser compensado: Formato: aaaamm.", 6);
        private readonly NumericoRegistroDesIf Valr_Orig_Cred = new NumericoRegistroDesIf("Valor do crédito a ser compensado", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Valr_ISSQN_Rclh = new NumericoRegistroDesIf("Valor do imposto recolhido no mês em R$", 16, true, true, 2);
        private readonly Alpha Motv_Nao_Exig = new Alpha("Motivo de não exigibilidade", 1);
        private readonly Alpha Proc_Motv_Nao_Exig = new Alpha("Número do processo que estabeleceu a suspensão da exigibilidade.", 20);
        private readonly NumericoRegistroDesIf ISSQN_A_Relh = new NumericoRegistroDesIf("ISSQN_A_Relh Resultado do cálculo(Valr_ISSQN_Devd - Valr_ISSQN_Retd - Inct_Fisc_Sub_Titu - Inct_Fisc - Valr_A_Cmpn - Val_ISSQN_Rclh), em R$.", 16, true, true, 2);

        /// <summary>
        /// Fields must be registered before Append runs, which is why AddFields is called here.
        /// </summary>
        public Registro0440_Demonstrativo_do_ISSQN(IDesIfStore DmedStore)
        {
            _desIfStore = DmedStore;
            AddFields();
        }
        /// <summary>
        /// Registers each field object once, in this sequence. Append only changes the values of
        /// these same objects, so a new column needs both a registration here and an assignment in
        /// Append.
        /// </summary>
        private void AddFields()
        {
            AddField(numeroLinha);
            AddField(reg);
            AddField(CNPJ);
            AddField(Cod_Trib_DES_IF);
            AddField(Rece_Decl_Cnso);
            AddField(Dedu_Rece_Decl_Sub_Titu);
            AddField(Dedu_Rece_Decl_Cnso);
            AddField(Desc_Dedu);
            AddField(Base_Calc);
            AddField(Aliq_ISSQN);
            AddField(Valr_ISSQN_Devd);
            AddField(Valr_ISSQN_Retd);
            AddField(Inct_Fisc_Sub_Titu);
            AddField(Inct_Fisc);
            AddField(Desc_Inct_Fisc);
            AddField(Valr_A_Cmpn);
            AddField(Cmpe_Orig_Cred);
            AddField(Valr_Orig_Cred);
            AddField(Valr_ISSQN_Rclh);
            AddField(Motv_Nao_Exig);
            AddField(Proc_Motv_Nao_Exig);
            AddField(ISSQN_A_Relh);
        }
        public override void Append(IStringBuilder stringBuilder)
        {
            DesIfPeriodo desIfPeriodo = _desIfStore.DesIfPeriodo;
            var estabelecimento = _desIfStore.Estabelecimento;

            // Entries sharing CNPJ, rate and tax code collapse into one line. For example, two
            // entries for CNPJ "123456", rate 2.00 and the same code, with Base_Calc 100 and 50,
            // give one line with Base_Calc 150. Lines are ordered by tax code only. An empty entry
            // list writes nothing.
            var nomeMaior = desIfPeriodo.desIfRegistro0440.GroupBy(c => new { c.CNPJ, c.Aliq_ISSQN, c.Cod_Trib_DesIf }).OrderBy(c => c.Key.Cod_Trib_DesIf);
            foreach (var registro in nomeMaior)
            {
                reg.Value = "0440";
                var listaTipoConsolidacao = new List<DesIfTipoConsolidacaoEnum>() { DesIfTipoConsolidacaoEnum.InstituicaoaliquotaecodigodetributacaoDESIF, DesIfTipoConsolidacaoEnum.DependenciaaliquotaecodigodetributacaoDESIF };
                _desIfStore.NumeroDaLinha++;
                numeroLinha.Value = _desIfStore.NumeroDaLinha;
                CNPJ.Value = registro.Key.CNPJ;
                // The tax code is filled only under the two consolidation types listed. Any other
                // type leaves the column empty.
                Cod_Trib_DES_IF.Value = listaTipoConsolidacao.Contains(_desIfStore.DesIfPeriodo.TipoConsolidacaoEnum) ? registro.Key.Cod_Trib_DesIf.SomenteNumeros() : string.Empty;
                Rece_Decl_Cnso.Value = registro.Sum(v => v.Rece_Decl_Cnso);
                Dedu_Rece_Decl_Sub_Titu.Value = registro.Sum(v => v.Dedu_Rece_Decl_Sub_Titu);
                Dedu_Rece_Decl_Cnso.Value = registro.Sum(v => v.Dedu_Rece_Decl_Cnso);
                // Text columns cannot be summed, so one value per group is picked with Max.
                Desc_Dedu.Value = registro.Max(v => v.Desc_Dedu);
                // Base_Calc is the sum of the stored entries, not recomputed here from the revenue
                // and deduction columns.
                Base_Calc.Value = registro.Sum(v => v.Base_Calc);
                Aliq_ISSQN.Value = registro.Key.Aliq_ISSQN;
                Valr_ISSQN_Devd.Value = registro.Sum(v => v.Valr_ISSQN_Devd);
                Valr_ISSQN_Retd.Value = registro.Sum(v => v.Valr_ISSQN_Retd);
                Inct_Fisc_Sub_Titu.Value = registro.Sum(v => v.Inct_Fisc_Sub_Titu);
                Inct_Fisc.Value = registro.Sum(v => v.Inct_Fisc);
                Desc_Inct_Fisc.Value = registro.Max(v => v.Desc_Inct_Fisc);
                Valr_A_Cmpn.Value = registro.Sum(v => v.Valr_A_Cmpn);
                Cmpe_Orig_Cred.Value = registro.Max(v => v.Cmpe_Orig_Cred);
                Valr_Orig_Cred.Value = registro.Sum(v => v.Valr_Orig_Cred);
                Valr_ISSQN_Rclh.Value = registro.Sum(v => v.Valr_ISSQN_Rclh);
                // A maximum of 0 means no entry in the group has a reason, and the column is left
                // empty. Otherwise the largest code is written: values 0 and 2 give "2".
                Motv_Nao_Exig.Value = registro.Max(v => v.Motv_Nao_Exig) == 0 ? string.Empty: registro.Max(v => v.Motv_Nao_Exig).To<string>();
                Proc_Motv_Nao_Exig.Value = registro.Max(v => v.Proc_Motv_Nao_Exig);
                // Like Base_Calc, the amount to collect is summed from the entries rather than
                // derived from the other columns.
                ISSQN_A_Relh.Value = registro.Sum(v => v.ISSQN_A_Relh);
                // Must come after every assignment above, since it writes the fields' current
                // values.
                AppendLine(stringBuilder);
            }
        }
        /// <summary>
        /// Satisfies IRegistroMovimentoDesIf by delegating to the single-argument Append. That
        /// overload reads from the store, so the passed list does not affect the output.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<DesIfPeriodo> movimentos)
        {
            Append(stringBuilder);
        }
    }
}

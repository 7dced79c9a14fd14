/*
 * Builds the "0430" lines of a DES-IF file from the period's 0430 entries held in the store. The
 * constructor registers the fields once. Append groups the entries by dependency, subtitle,
 * mixed-account split, tax code and rate, in subtitle order, and writes one line per group.
 * Amounts in a group are summed and text fields take their largest value. Each line takes the next
 * value of the store's shared line counter.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    public class Registro0430_Demonstrativo_da_Apuracao : RegistroDesIf, IRegistroMovimentoDesIf
    {
        /// <summary>
        /// Supplies the period's 0430 entries and the line counter that other records also advance.
        /// </summary>
        private readonly IDesIfStore _desIfStore;
        private readonly Alpha numeroLinha = new Alpha("Número sequencial que identifica a linha do arquivo", 8);
        private readonly Alpha reg = new Alpha("Texto fixo contendo 0430", 4);
        private readonly Alpha Cod_Depe = new Alpha("Inscrição Municipal da Dependência", 15);
        private readonly Alpha Sub_Titu = new Alpha("CodigoSubtituloAnalitico", 30);
        private readonly Alpha Des_Mista = new Alpha("DesdobramentoContaMista", 2);
        private readonly Alpha Cod_Trib_DES_IF = new Alpha("Código de tributação DES-IF", 9);
        private readonly NumericoRegistroDesIf Valr_Cred_Mens = new NumericoRegistroDesIf("Valor total dos lançamentos crédito", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Valr_Debt_Mens = new NumericoRegistroDesIf("Valor total dos lançamentos dédito", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Rece_Decl = new NumericoRegistroDesIf("Valor da Receita tributável", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Dedu_Rece_Decl = new NumericoRegistroDesIf("Valor Total de Deduções", 16, true, true, 2);
        private readonly Alpha Desc_Dedu = new Alpha("Discriminação das deduções", 255);
        private readonly NumericoRegistroDesIf Base_Calc = new NumericoRegistroDesIf("Valor da Base de Cálculo", 16, true, true, 2);
        private readonly NumericoRegistroDesIf Aliq_ISSQN = new NumericoRegistroDesIf("Aliquota que se Aplica", 5, true, true, 2);
        private readonly NumericoRegistroDesIf Inct_Fisc = new NumericoRegistroDesIf("Valor do incentivo fiscal", 16, true, true, 2);
        private readonly Alpha Desc_Inct_Fisc = new Alpha("Discriminação da fundamentação legal do incentivo", 255);
        private readonly NumericoRegistroDesIf Valr_ISSQN_Retd = new NumericoRegistroDesIf("Valor do ISSQN retido", 16, true, true, 2);
        private readonly Alpha Motv_Nao_Exig = new Alpha("Motivo da nao Exigibilidade", 1);
        private readonly Alpha Proc_Motv_Nao_Exig = new Alpha("Numero do processo", 20);

        public Registro0430_Demonstrativo_da_Apuracao(IDesIfStore DmedStore)
        {
            _desIfStore = DmedStore;
            AddFields();
        }
        /// <summary>
        /// These fields are registered with the base record in this order, once per instance.
        /// </summary>
        private void AddFields()
        {
            AddField(numeroLinha);
            AddField(reg);
            AddField(Cod_Depe);
            AddField(Sub_Titu);
            AddField(Des_Mista);
            AddField(Cod_Trib_DES_IF);
            AddField(Valr_Cred_Mens);
            AddField(Valr_Debt_Mens);
            AddField(Rece_Decl);
            AddField(Dedu_Rece_Decl);
            AddField(Desc_Dedu);
            AddField(Base_Calc);
            AddField(Aliq_ISSQN);
            AddField(Inct_Fisc);
            AddField(Desc_Inct_Fisc);
            AddField(Valr_ISSQN_Retd);
            AddField(Motv_Nao_Exig);
            AddField(Proc_Motv_Nao_Exig);
        }
        public override void Append(IStringBuilder stringBuilder)
        {
            List<DesIfRegistro0430> registros = _desIfStore.DesIfPeriodo.desIfRegistro0430;
            // The record type never changes, so it is set once before the loop rather than for
            // each line.
            reg.Value = "0430";
            // Entries with the same five key values become one output line. For example, two
            // entries for subtitle "A" at the same rate, with credits 100 and 50, give a single
            // line with credit 150. An empty list writes no lines.
            var nomeMaior = registros.GroupBy(c => new { c.Cod_Depe, c.Sub_Titu, c.Des_Mista, c.Cod_Trib_DesIf, c.Aliq_ISSQN }).OrderBy(c => c.Key.Sub_Titu);
            foreach (var registro in nomeMaior)
            {
                // The counter is incremented before it is read, so if earlier records left it at
                // 5, this line is numbered 6 and the count continues across records.
                _desIfStore.NumeroDaLinha++;
                numeroLinha.Value = _desIfStore.NumeroDaLinha;
                Cod_Depe.Value = registro.Key.Cod_Depe;
                Sub_Titu.Value = registro.Key.Sub_Titu;
                Des_Mista.Value = registro.Key.Des_Mista;
                Cod_Trib_DES_IF.Value = registro.Key.Cod_Trib_DesIf.SomenteNumeros();
                Valr_Cred_Mens.Value = registro.Sum(c => c.Valr_Cred_Mens);
                Valr_Debt_Mens.Value = registro.Sum(c => c.Valr_Debt_Mens);
                // Declared revenue is worked out here from the group's sums rather than read from
                // the entries. Credits of 150 and debits of 30 give 120.
                Rece_Decl.Value = registro.Sum(c => c.Valr_Cred_Mens) - registro.Sum(c => c.Valr_Debt_Mens);
                Dedu_Rece_Decl.Value = registro.Sum(c => c.Dedu_Rece_decl);
                // A group is never empty, so Max always returns a value. For strings it picks the
                // largest under the default comparer, not a joined list.
                Desc_Dedu.Value = registro.Max(c => c.Desc_Dedu);
                Base_Calc.Value = registro.Sum(c => c.Base_Calc);
                // The rate is part of the grouping key, so every entry in the group has the same
                // rate and Max returns it.
                Aliq_ISSQN.Value = registro.Max(c => c.Aliq_ISSQN);
                Inct_Fisc.Value = registro.Max(c => c.Inct_Fisc);
                Desc_Inct_Fisc.Value = registro.Max(c => c.Desc_Inct_Fisc);
                // Retained ISSQN is written as zero on every line, whatever the entries hold.
                Valr_ISSQN_Retd.Value = 0;
                Motv_Nao_Exig.Value = registro.Max(c => c.Motv_Nao_Exig);
                Proc_Motv_Nao_Exig.Value = registro.Max(c => c.Proc_Motv_Nao_Exig);
                // Writes the current field values as one line. The fields are overwritten on the
                // next pass, so the writing must happen inside the loop.
                AppendLine(stringBuilder);
            }
        }
        /// <summary>
        /// The movements list is not used; output comes from the store, as in the override.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<DesIfPeriodo> movimentos)
        {
            Append(stringBuilder);
        }
    }
}

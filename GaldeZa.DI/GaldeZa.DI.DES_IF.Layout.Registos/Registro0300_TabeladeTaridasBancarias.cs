/*
 * Writes the 0300 lines of the DES-IF file, one for each row of the current period's
 * desIfRegistro0300 list, but only when the period's GerarRegistro0300 flag is set. Every line
 * reuses the same six field objects, which are written in the order AddFields registers them. Each
 * line number comes from the counter shared through IDesIfStore, so numbering carries on from the
 * records written before. The COSIF subtitle column is either copied from the row or looked up in
 * the period's 0100 rows, depending on ConsiderarContaCosif0100.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Comum.BLL;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    public class Registro0300_TabeladeTaridasBancárias : RegistroDesIf, IRegistroMovimentoDesIf
    {
        private readonly IDesIfStore _desIfStore;

        private readonly Alpha numeroLinha = new Alpha("Número sequencial que identifica a linha do arquivo", 8);
        private readonly Alpha reg = new Alpha("Texto fixo contendo 0300", 4);
        private readonly Alpha Idto_Serv = new Alpha("Código Identidicador Serviço ou Produto", 4);
        private readonly Alpha Desc_Compl_Serv = new Alpha("Descrição Complementar do Serviço", 255);
        private readonly Alpha Sub_Titu = new Alpha("Código da Conta no COSIF", 30);
        private readonly Alpha Des_Mista = new Alpha("Desdobramento de Conta Mista", 2);

        public Registro0300_TabeladeTaridasBancárias(IDesIfStore DmedStore)
        {
            _desIfStore = DmedStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(numeroLinha);
            AddField(reg);
            AddField(Idto_Serv);
            AddField(Desc_Compl_Serv);
            AddField(Sub_Titu);
            AddField(Des_Mista);

        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var periodo = _desIfStore.DesIfPeriodo;
            // When the flag is off the method returns before touching the shared line counter, so
            // later records keep their numbering.
            if (!periodo.GerarRegistro0300) return;

            var movimentos = periodo.desIfRegistro0300;

            // The record code is the same on every line, so it is set once; all other fields are
            // overwritten on each pass of the loop.
            reg.Value = "0300";
            foreach (var movimentoS in movimentos)
            {
                // A row with a blank service code writes no line and uses up no line number.
                if (string.IsNullOrWhiteSpace(movimentoS.Idto_Serv))
                    continue;

                _desIfStore.NumeroDaLinha++;
                numeroLinha.Value = _desIfStore.NumeroDaLinha;
                Idto_Serv.Value = movimentoS.Idto_Serv;
                // The description is passed through NoAccents and NoSimbols and then cut to 254
                // characters, inside the 255-wide field.
                Desc_Compl_Serv.Value = movimentoS.Desc_Compl_Serv.NoAccents().NoSimbols().MaxLength(254);
                Sub_Titu.Value = movimentoS.Sub_Titu;
                // With ConsiderarContaCosif0100 on, this takes the 0100 rows whose Conta, after
                // SomenteNumeros, equals the row's Sub_Titu, and writes the largest Conta_COSIF
                // among them. Otherwise the row's own Sub_Titu is written.
                Sub_Titu.Value = _desIfStore.DesIfPeriodo.ConsiderarContaCosif0100
                                                ? periodo.desIfRegistro0100.Where(v => v.Conta.SomenteNumeros().Equals(movimentoS.Sub_Titu)).Max(v => v.Conta_COSIF)
                                                : movimentoS.Sub_Titu;
                Des_Mista.Value = movimentoS.Des_Mista;

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<DesIfPeriodo> movimentos)
        {
            Append(stringBuilder);
        }
    }
}

/*
 * Writes the bank tariff table, one 0200 line per tariff of the current period. It does so only
 * when the period enables GerarRegistro0200 and has at least one tariff. Each line takes the next
 * number from the store's shared counter and reuses the same field objects. The amounts are
 * written unpadded through NumericoRegistroDesIf, and the validity date as year, month and day.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    public class Registro0200_Tabela_de_Taridas_Bancarias : RegistroDesIf, IRegistroMovimentoDesIf
    {
        private readonly IDesIfStore _desIfStore;
        #region Declaração dos campos
        private readonly Alpha numeroLinha = new Alpha("Número sequencial que identifica a linha do arquivo", 8);
        private readonly Alpha reg = new Alpha("Texto fixo contendo 0200", 4);
        private readonly Alpha Idto_Tari = new Alpha("Código identificador da tarifa", 4);
        private readonly NumericoDataDesIf Dat_Vige = new NumericoDataDesIf("Data inicial da vigência");
        /// <summary>
        /// Length 16 is stored, but NumericoRegistroDesIf does not pad to it when formatting, and a
        /// blank value gives null.
        /// </summary>
        private readonly NumericoRegistroDesIf Val_Tari_Unit = new NumericoRegistroDesIf("Valor unitário como tarifa bancária", 16, scale: 2);
        private readonly NumericoRegistroDesIf Val_Tari_Perc = new NumericoRegistroDesIf("Valor Percentual como tarifa bancária", 16, scale: 2);
        private readonly Alpha Sub_Titu = new Alpha("Código da Conta no COSIF", 30);
        private readonly Alpha Des_Mista = new Alpha("Desdobramento de Conta Mista", 2);

        #endregion

        public Registro0200_Tabela_de_Taridas_Bancarias(IDesIfStore DmedStore)
        {
            _desIfStore = DmedStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(numeroLinha);
            AddField(reg);
            AddField(Idto_Tari);
            AddField(Dat_Vige);
            AddField(Val_Tari_Unit);
            AddField(Val_Tari_Perc);
            AddField(Sub_Titu);
            AddField(Des_Mista);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var desIfPeriodo = _desIfStore.DesIfPeriodo;
            // Both early returns skip the record entirely and leave the line counter untouched, so
            // the records that follow keep consecutive numbers.
            if (!desIfPeriodo.GerarRegistro0200) return;
            var listaReceitaNet0200 = desIfPeriodo.desIfRegistro0200;
            if (!listaReceitaNet0200.Any()) return;
            reg.Value = "0200";
            foreach (var registro0200 in listaReceitaNet0200)
            {
                _desIfStore.NumeroDaLinha++;
                numeroLinha.Value = _desIfStore.NumeroDaLinha;
                Idto_Tari.Value = registro0200.Idto_Tari;
                Dat_Vige.Value = registro0200.Dat_Vige;
                Val_Tari_Unit.Value = registro0200.Val_Tari_Unit;
                Val_Tari_Perc.Value = registro0200.Val_Tari_Perc;
                Sub_Titu.Value = registro0200.Sub_Titu;
                // All fields are reassigned per tariff, so nothing from the previous line leaks
                // into this one.
                Des_Mista.Value = registro0200.Des_Mista;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// The movement list is ignored, and output comes from the store only.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<DesIfPeriodo> movimentos)
        {
            Append(stringBuilder);
        }
    }
}

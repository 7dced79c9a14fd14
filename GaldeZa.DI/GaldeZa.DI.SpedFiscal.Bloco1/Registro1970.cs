/*
 * Emits a record 1970 for each item of the store's SpedFiscal1970List. Right after each one, every
 * child record in the injected list appends its lines for that item, so child lines sit directly
 * below their parent. The children are also added to the base class's Registros collection at
 * construction. Each item is handed to every child as the first chaveRegistroSuperior value, which
 * is how Registro1975 finds its own rows.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1970 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha IND_AP = new Alpha("IND_AP ", 2);
        private readonly Numerico G3_01 = new Numerico("G3_01", 18, true, false, 2);
        private readonly Numerico G3_02 = new Numerico("G3_02", 18, true, false, 2);
        private readonly Numerico G3_03 = new Numerico("G3_03", 18, true, false, 2);
        private readonly Numerico G3_04 = new Numerico("G3_04", 18, true, false, 2);
        private readonly Numerico G3_05 = new Numerico("G3_05", 18, true, false, 2);
        private readonly Numerico G3_06 = new Numerico("G3_06", 18, true, false, 2);
        private readonly Numerico G3_07 = new Numerico("G3_07", 18, true, false, 2);
        /// <summary>
        /// G3_T is registered between G3_07 and G3_08 and takes DeducaoIncentivoImportacao.
        /// </summary>
        private readonly Numerico G3_T = new Numerico("GG3_T3_07", 18, true, false, 2);
        private readonly Numerico G3_08 = new Numerico("G3_08", 18, true, false, 2);
        private readonly Numerico G3_09 = new Numerico("G3_09", 18, true, false, 2);
        /// <summary>
        /// Holds the same list instance the caller passed in; the constructor does not copy it.
        /// </summary>
        private List<IRegistroFilho> _registrosFilhos;

        public Registro1970(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("1970")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;
            // Each child is cast to IRegistro, so an entry that does not implement IRegistro makes
            // the constructor throw InvalidCastException.
            registrosFilhos.ForEach(c => Registros.Add((IRegistro)c));
            AddFields();
        }

        private void AddFields()
        {
            AddField(IND_AP);
            AddField(G3_01);
            AddField(G3_02);
            AddField(G3_03);
            AddField(G3_04);
            AddField(G3_05);
            AddField(G3_06);
            AddField(G3_07);
            AddField(G3_T);
            AddField(G3_08);
            AddField(G3_09);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach(var item in _fiscalStore.SpedFiscal1970List)
            {
                IND_AP.Value = item.IndicadorSubApuracao;
                G3_01.Value = item.ImportacoesICMSDiferido;
                G3_02.Value = item.ICMSDiferidoImportacoes;
                G3_03.Value = item.SaidasNaoIncentivadasPI;
                G3_04.Value = item.PercentualIncentivoSaidasForaEstado;
                G3_05.Value = item.SaidasIncentivadasPIForaEstado;
                G3_06.Value = item.ICMSSaidasIncentivadasPIForaEstado;
                G3_07.Value = item.CreditoPresumidoSaidasForaEstado;
                G3_T.Value = item.DeducaoIncentivoImportacao;
                G3_08.Value = item.SaldoDevedorICMSAntesDeducoesIncentivo;
                G3_09.Value = item.SaldoDevedorICMSAposDeducoesIncentivo;
                AppendLine(stringBuilder);
                // Runs after AppendLine so the parent line comes before its children. With an
                // empty child list, only the 1970 lines are written.
                foreach (var x in _registrosFilhos)
                    ((IRegistro)x).Append(stringBuilder,item);
            }
        }
    }
}

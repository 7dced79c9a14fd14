/*
 * Writes the Z record that closes the DDS file, reporting the total record count and per-type
 * counts taken from an IDdsStore. The constructor registers fourteen numeric counters with the
 * base RegistroDds under code Z. Append increments the store's total, copies the C, E, B and O
 * counts from the store and writes zeros for the other types. It then emits its own line and
 * appends any child records. Because the counts are read when Append runs, it has to be called
 * after every other record has been counted in the store.
 */
using System.Linq;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DDS.Layout;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DDS.Registros
{
    /// <summary>
    /// ENCERRAMENTO DO ARQUIVO
    /// </summary>
    public class RegistroZ : RegistroDds
    {
        /// <summary>
        /// Read for its counters and also written by Append, which increments the total.
        /// </summary>
        private readonly IDdsStore _ddsStore;
        
        private readonly NumericoDac _quantidadeRegistros = new NumericoDac("Quantidade Registros Arquivo", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosC = new NumericoDac("Quantidade RegistrosC", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosE = new NumericoDac("Quantidade RegistrosE", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosB = new NumericoDac("Quantidade RegistrosB", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosU = new NumericoDac("Quantidade RegistrosU", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosJ = new NumericoDac("Quantidade RegistrosJ", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosM = new NumericoDac("Quantidade RegistrosM", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosV = new NumericoDac("Quantidade RegistrosV", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosO = new NumericoDac("Quantidade RegistrosO", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosD = new NumericoDac("Quantidade RegistrosD", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosS = new NumericoDac("Quantidade RegistrosS", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosI = new NumericoDac("Quantidade RegistrosI", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosT = new NumericoDac("Quantidade RegistrosT", 5, true, true, 0);
        private readonly NumericoDac _quantidadeRegistrosR = new NumericoDac("Quantidade RegistrosR", 5, true, true, 0);

        public RegistroZ(IDdsStore ddsStore) : base("Z")
        {
            AddFieldS();
            _ddsStore = ddsStore;
        }

        /// <summary>
        /// Registers the counters in one fixed sequence: the total first, then C, E, B, U, J, M, V,
        /// O, D, S, I, T and R. Reordering these calls changes the sequence handed to the base
        /// class.
        /// </summary>
        private void AddFieldS()
        {
            AddField(_quantidadeRegistros);
            AddField(_quantidadeRegistrosC);
            AddField(_quantidadeRegistrosE);
            AddField(_quantidadeRegistrosB);
            AddField(_quantidadeRegistrosU);
            AddField(_quantidadeRegistrosJ);
            AddField(_quantidadeRegistrosM);
            AddField(_quantidadeRegistrosV);
            AddField(_quantidadeRegistrosO);
            AddField(_quantidadeRegistrosD);
            AddField(_quantidadeRegistrosS);
            AddField(_quantidadeRegistrosI);
            AddField(_quantidadeRegistrosT);
            AddField(_quantidadeRegistrosR);

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The total is incremented before it is copied, so the value written counts this Z
            // record too: a store total of 41 is written as 42. Calling Append twice increments it
            // twice.
            _ddsStore.QuantidadeRegistros++;

            _quantidadeRegistros.Value = _ddsStore.QuantidadeRegistros;
            _quantidadeRegistrosC.Value = _ddsStore.QuantidadeRegistrosC;
            _quantidadeRegistrosE.Value = _ddsStore.QuantidadeRegistrosE;
            _quantidadeRegistrosB.Value = _ddsStore.QuantidadeRegistrosB;
            // No counts are read from the store for U, J, M, V, D, S, I, T and R; they are always
            // written as zero.
            _quantidadeRegistrosU.Value = 0m;
            _quantidadeRegistrosJ.Value = 0m;
            _quantidadeRegistrosM.Value = 0m;
            _quantidadeRegistrosV.Value = 0m;
            _quantidadeRegistrosO.Value = _ddsStore.QuantidadeRegistrosO;
            _quantidadeRegistrosD.Value = 0m;
            _quantidadeRegistrosS.Value = 0m;
            _quantidadeRegistrosI.Value = 0m;
            _quantidadeRegistrosT.Value = 0m;
            _quantidadeRegistrosR.Value = 0m;
            
            AppendLine(stringBuilder);

            // Child records follow the Z line and are appended without the caller's key.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}

/*
 * Defines D990, the closing record of block D, which hands the block it closes to the shared
 * closing-record base.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD990 : RegistroEncerramento
    {
        private Numerico _quantidadeLinhas = new Numerico("QTD_LIN_D", 1, true, false, 0);

        public RegistroD990(IRegistro bloco) : base("D990", bloco)
        {
            
        }
    }
}

/*
 * Closing register 99 with a single QTD_DMA field. Append sets it to 1 on every call before
 * writing the line, and unlike the registers 89 to 92 it reads no movements.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo99 : RegistroDmaBa
    {
        private readonly NumericoZeroEsquerda _quantidadeDma = new NumericoZeroEsquerda("QTD_DMA", 5, true);
        

        public Tipo99() : base("99")
        {
            AddField(_quantidadeDma);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            _quantidadeDma.Value = 1;
            AppendLine(stringBuilder);
        }
    }
}

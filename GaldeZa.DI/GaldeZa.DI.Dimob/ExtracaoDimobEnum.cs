/*
 * Extension that converts a Meses value to an int by way of short.
 */
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dimob
{
    public static class ExtacaoDimobEnum
    {
        public static int NumeroDoMes(this Meses mes)
        {
            return mes.To<short>().To<int>();
        }
    }
}

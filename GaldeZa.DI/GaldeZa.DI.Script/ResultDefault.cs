/*
 * Holds four static readonly strings, each equal to its own field name; the struct has no instance
 * state.
 */
using Obberel.DI;
using System.Reflection.Emit;

namespace GaldeZa.DI.Script
{
    public struct ResultDefault
    {
        public static readonly string FileName = "FileName";
        public static readonly string Seq = "Seq";
        public static readonly string Registro = "Registro";
        public static readonly string Conteudo = "Conteudo";
    }
}

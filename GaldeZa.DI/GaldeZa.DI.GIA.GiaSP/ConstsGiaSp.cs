/*
 * Static lists of subitem codes, one list per record type CR25 to CR28; they are public mutable
 * fields, so any code can change them at runtime.
 */
using System.Collections.Generic;
using GaldeZa.Dominio.Importacao;

 
namespace GaldeZa.DI.GIA.GiaSP
{
    public class ConstsGiaSp
    {
        public static List<int> CodigosSubItemCr25 = new List<int> { 218, 219, 704, 705, 706, 707, 729, 730 };
        public static List<int> CodigosSubItemCr26 = new List<int> { 210, 211 };
        public static List<int> CodigosSubItemCr27 = new List<int> { 701, 702 };
        public static List<int> CodigosSubItemCr28 = new List<int> { 220, 221, 740, 741, 223, 744, 745, 749 };
    }
 
     
}

/*
 * Builds block A as the opening record A001, which holds the nested A010 tree, followed by the
 * closing record A990 built over A001.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoA
{
    public class BlocoA : Bloco
    {
        /// <summary>
        /// Both A001 and A010 filter movements against these models.
        /// </summary>
        public static readonly string[] modelos = {"99", "03"};
        
        public BlocoA(IContribStore storeContrib)
        {
            var registroA001 = new RegistroA001(storeContrib);
            // A990 takes A001 as its argument, so A001 must be built first.
            var registroA990 = new RegistroA990(registroA001);

            Registros = new List<IRegistro>{registroA001, registroA990};
        }
    }
}

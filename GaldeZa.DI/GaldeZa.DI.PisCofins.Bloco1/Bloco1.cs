/*
 * Builds block 1 as exactly two records: the 1001 opening record, which assembles its child
 * records, followed by a 1990 record constructed with a reference to that 1001.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Bloco1 : Bloco
    {
        public Bloco1(IContribStore storeContrib)
        { 
            Registro1001 registro1001 = new Registro1001(storeContrib: storeContrib);
            Registro1990 registro1090 = new Registro1990(registroAbertura: registro1001); 

            Registros = new List<GaldeZa.DI.Sped.IRegistro>() 
            {  
                registro1001, 
                registro1090
            };
            
        }
    }
}

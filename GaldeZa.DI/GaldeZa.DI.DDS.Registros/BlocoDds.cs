/*
 * Builds the DDS block as six records, A, C, E, B, O and Z, held in that order. All of them share
 * one store, so counters and lists one record sets on it are seen by the others.
 */
using System.Collections.Generic;
using GaldeZa.DI.DDS.Layout;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DDS.Registros
{
    public class BlocoDds : Bloco
    {
        public BlocoDds(IDdsStore ddsStore)
        {
            Registros = new List<IRegistro>();

            AddRecords(ddsStore);
        }

        private void AddRecords(IDdsStore ddsStore)
        {
            Registros.Add(new RegistroA(ddsStore));
            Registros.Add(new RegistroC(ddsStore));
            Registros.Add(new RegistroE(ddsStore));
            Registros.Add(new RegistroB(ddsStore));
            Registros.Add(new RegistroO(ddsStore));
            Registros.Add(new RegistroZ(ddsStore));
        }
    }
}

/*
 * Writes one DCI text file for a DCIStore by running a fixed sequence of record writers against
 * one path. The constructor builds the writers once and they share the store. GerarDCI names the
 * file and each writer's Append adds its lines, so list order is file order.
 */
using Obberel.DI;
using System.Collections.Generic;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCI.Registros
{
    public class BlocoDCI
    {
        DCIStore store;
        string fileName;
        List<IRegistro> registros;
        public BlocoDCI(DCIStore store)
        {
            this.store = store;
            registros = new List<IRegistro>();
            registros.Add(new Registro00(store));
            registros.Add(new Registro01(store));
            registros.Add(new Registro02(store));
            registros.Add(new Registro03(store));

            registros.Add(new Registro11(store));
            registros.Add(new Registro21(store));
            registros.Add(new Registro31(store));
            registros.Add(new Registro41(store));
        }

        public void GerarDCI(string folderPath)
        {
            // Requires store.DCIInvoice to be set, because its Serial goes into the name.
            fileName = string.Format("{0}\\DCI_{1}_{2}_{3}_{4}.txt", folderPath, store.Entidade.CNPJ.NoSimbols(), store.DCIInvoice.Serial, DataBaseAdapter.GetServerDate().ToString("ddMMyyyy"), DataBaseAdapter.GetServerDate().ToString("HHmm"));
            // Writers run in insertion order: 00, 01, 02, 03, then 11, 21, 31, 41.
            registros.ForEach(c => 
            {
                c.Append(fileName);
            });
        }
    }
}

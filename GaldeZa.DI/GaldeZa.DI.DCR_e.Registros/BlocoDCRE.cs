/*
 * Groups the DCR-e record writers into one block. Each writer gets the same repository, and they
 * are listed in the order 0, 1, 2, 3, 4, 9.
 */
using System.Collections.Generic;
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.DCR_e.Registros;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCR_e.Registros
{
    public class BlocoDCRE : Bloco
    {
        public BlocoDCRE(IDcreRepositorio _dcreRepositorio)
        {
            this.Registros = new List<IRegistro>()
            {
                new Registro0(_dcreRepositorio),
                new Registro1(_dcreRepositorio),
                new Registro2(_dcreRepositorio),
                new Registro3(_dcreRepositorio),
                new Registro4(_dcreRepositorio),
                new Registro9(_dcreRepositorio),
            };
        }
        
    }
}

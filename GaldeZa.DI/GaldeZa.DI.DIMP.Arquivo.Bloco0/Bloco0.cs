/*
 * Block 0 holds a single top-level record, Registro0000, which builds the block's other records
 * from the same data.
 */
#nullable disable
using System.Collections.Generic;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0;

public class Bloco0 : Bloco
{
    public Bloco0(IDIMPCargaDeDados dimpCargaDeDados)
    {
        Registros = new List<IRegistro> { new Registro0000(dimpCargaDeDados) };
    }
}

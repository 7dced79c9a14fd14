/*
 * Record 1990, a RegistroEncerramento built over the given record, with lines ending in CR LF.
 */
#nullable disable
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco1;

public class Registro1990 : RegistroEncerramento
{
    public Registro1990(IRegistro registro)
        : base("1990", registro)
    {
        base.NewLineCharacter = "\r\n";
    }
}

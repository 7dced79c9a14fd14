/*
 * Base for DCR-e records: makes AppendLine separate lines with Environment.NewLine.
 */
using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCR_e.Registros
{
    public abstract class RegistroDCRE : Registro
    {
        public RegistroDCRE(String registro) : base(registro)
        {
            this.NewLineCharacter = Environment.NewLine;
        }
    }
}

/*
 * Writes the header line, built by the base from the "DIMOB" name and a 369-wide reserved field.
 * It then has each movement record append its own line, so the header always comes before R01 to
 * R04 in the output.
 */
using System.Collections.Generic;
using GaldeZa.DI.Dimob.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    public class DimobHeader : RegistroDimob
    {
        private IDimobStore _dimobStore;
        private readonly List<IRegistrosMovimentoDimob> _registrosMovimentoDimobs;
        private readonly AlfaDimob _registro = new AlfaDimob("DIMOB", 5, true);
        private AlfaDimob _reservado = new AlfaDimob("Reservado", 369, true);

        public DimobHeader(IDimobStore cadastroDaEmpresa, List<IRegistrosMovimentoDimob> registrosMovimentoDimobs) : base("DIMOB")
        {
            _dimobStore = cadastroDaEmpresa;
            _registrosMovimentoDimobs = registrosMovimentoDimobs;
            // The reserved field is the only field this record registers.
            AddField(_reservado);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            AppendLine(stringBuilder);

            // The order of the list passed in sets the order of the movement lines, and the header
            // leaves Contador untouched.
            foreach (IRegistrosMovimentoDimob registroMovimentoDimob in _registrosMovimentoDimobs)
            {
                registroMovimentoDimob.Append(stringBuilder);
            }
        }
    }
}

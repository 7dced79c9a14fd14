/*
 * Writes the opening line of block 1 and then the lines of its child registers. The movement
 * indicator is 1 when the loaded escrituração holds any 1100, 1200, 1500 or 1600 rows, and 0
 * otherwise. Each register in Registros is then appended in list order. Those children are put
 * into Registros by the file builder after construction, not by this constructor.
 */
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco1
{
    public class Registro1001 : RegistroAbertura
    {
        private readonly IDIMPCargaDeDados _dimpCargaDeDados;

        public Registro1001(IDIMPCargaDeDados dimpCargaDeDados) : base("1001")
        {
            _dimpCargaDeDados = dimpCargaDeDados;
            this.NewLineCharacter = "\r\n";
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The || chain stops at the first collection that has an element, so the later
            // collections are not enumerated once one is found non-empty.
            var possuiMovimento = _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros1100.Any() ||
                                  _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros1200.Any() ||
                                  _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros1500.Any() ||
                                  _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros1600.Any();


            AppendLineIndicadorMovimento(stringBuilder, (possuiMovimento ? 1 : 0));

            foreach (IRegistro registro in this.Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}

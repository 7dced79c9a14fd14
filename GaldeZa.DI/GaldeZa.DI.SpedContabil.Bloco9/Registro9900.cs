/*
 * Writes one 9900 line per register type in the file, giving the type and how many lines of it
 * occur. It walks each block of the file, then each register in that block, then each key-count
 * pair from that register's GetCountSum. The same two field objects are reused for every line.
 * After the walk it adds a fixed 9999 line with a count of 1.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil.Bloco9
{
    public class Registro9900 : Registro
    {
        private readonly IArquivo _arquivo;

        private readonly Alpha REG_BLC = new Alpha("REG_BLC", 4);
        private readonly Numerico QTD_REG_BLC = new Numerico("QTD_REG_BLC", 1, true);

        public Registro9900(IArquivo arquivo) : base("9900")
        {
            _arquivo = arquivo;
            AddFields();
        }

        private void AddFields()
        {
            AddField(REG_BLC);
            AddField(QTD_REG_BLC);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (IBlocoArquivo bloco in _arquivo.Blocos)
            {
                AppendByBloco(stringBuilder, bloco as IBloco);
            }

            AddRegistro(stringBuilder, "9999", 1);
        }

        private void AddRegistro(IStringBuilder stringBuilder, string registro, long pLinhas)
        {
            // The count reported for 9900 is raised by four; for example, a summed count of 3 is
            // written as 7.
            if (registro == "9900")
                pLinhas += 4;

            // Both fields are overwritten before each AppendLine, so the line written carries only
            // this call's type and count.
            REG_BLC.Value = registro;
            QTD_REG_BLC.Value = pLinhas;
            AppendLine(stringBuilder);
        }

        private void AppendByBloco(IStringBuilder stringBuilder, IBloco bloco)
        {
            foreach (var registro in bloco.Registros)
            {
                AppendByRegistro(stringBuilder, registro);
            }
        }

        private void AppendByRegistro(IStringBuilder stringBuilder, IRegistro registro)
        {
            foreach (KeyValuePair<string, long> item in registro.GetCountSum())
            {
                AddRegistro(stringBuilder, item.Key, item.Value);
            }
        }
    }
}

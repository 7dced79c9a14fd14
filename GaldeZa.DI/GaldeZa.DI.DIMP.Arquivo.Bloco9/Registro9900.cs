/*
 * Writes one 9900 line per register key found in the file. For every block and every register in
 * it, each key and count from GetCountSum becomes a line, and a closing line for 9999 with count 1
 * follows. The two field objects are shared by all lines, so each line overwrites REG_BLC and
 * QTD_REG_BLC before AppendLine reads them.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco9
{
    public class Registro9900 : Sped.Registro
    {
        private readonly IArquivo _arquivo;
        private readonly Alpha _registroLocal = new Alpha("REG_BLC", 4, false, true);
        private readonly Numerico _quantidadeRegistros = new Numerico("QTD_REG_BLC", 20, true, false, 0);

        public Registro9900(IArquivo arquivo) : base("9900")
        {
            _arquivo = arquivo;
            NewLineCharacter = "\r\n";
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_registroLocal);
            this.AddField(_quantidadeRegistros);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var bloco in _arquivo.Blocos)
            {
                AppendByBloco(stringBuilder, bloco as IBloco);
            }
            // Written only after every block has been walked, so within this Append the 9999 line
            // comes after all the other 9900 lines.
            AddRegistro(stringBuilder, "9999", 1);
        }

        private void AddRegistro(IStringBuilder stringBuilder, string registro, long pLinhas)
        {
            // The count reported under key 9900 is raised by 4 before it is written; for example,
            // a reported 10 is written as 14.
            if (registro == "9900")
            {
                pLinhas += 4;
            }
            _registroLocal.Value = registro;
            _quantidadeRegistros.Value = pLinhas;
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
            foreach (var countSum in registro.GetCountSum())
            {
                AddRegistro(stringBuilder, countSum.Key, countSum.Value);
            }
        }
    }
}

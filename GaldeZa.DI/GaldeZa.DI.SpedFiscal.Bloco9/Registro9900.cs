/*
 * Writes one 9900 line for each record code counted anywhere in the file. It walks every block,
 * then every register in that block, then each code-and-count pair that GetCountSum returns. After
 * all blocks it adds a fixed 9999 line with count 1. Every line reuses the same two field objects,
 * which are overwritten just before each AppendLine.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.Bloco9
{
    public class Registro9900 : Registro
    {
        private readonly IArquivo _arquivo;

        #region Fields

        private readonly Sped.Campos.Alpha _registroLocal = new Sped.Campos.Alpha("REG_BLC", 4, false, true, null);
        private readonly Sped.Campos.Numerico _quantidadeRegistros = new Sped.Campos.Numerico("QTD_REG_BLC", 20, true, false, 0);

        #endregion

        public Registro9900(IArquivo arquivo) : base("9900")
        {
            _arquivo = arquivo;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_registroLocal);
            AddField(_quantidadeRegistros);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var bloco in _arquivo.Blocos)
                AppendByBloco(stringBuilder, bloco as IBloco);

            // This runs after every block is written, so it is always the last 9900 line.
            AddRegistro(stringBuilder, "9999", 1);
        }

        private void AddRegistro(IStringBuilder stringBuilder, string registro, long pLinhas)
        {
            // The count written for code 9900 is raised by 4, so a counted 10 is written as 14.
            if (registro == "9900")
                pLinhas = pLinhas + 4;

            _registroLocal.Value = registro;
            _quantidadeRegistros.Value = pLinhas;

            AppendLine(stringBuilder);
        }

        private void AppendByBloco(IStringBuilder stringBuilder, IBloco bloco)
        {
            foreach (var registro in bloco.Registros)
                AppendByRegistro(stringBuilder, registro);
        }

        private void AppendByRegistro(IStringBuilder stringBuilder, IRegistro registro)
        {
            foreach (var kvp in registro.GetCountSum())
                AddRegistro(stringBuilder, kvp.Key, kvp.Value);
        }
    }
}

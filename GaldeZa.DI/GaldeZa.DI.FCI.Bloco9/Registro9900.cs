/*
 * Writes the 9900 per-type line counts. For each block of the file it walks the block's records,
 * and each type/count pair from a record's GetCountSum becomes one line holding the type and its
 * count. Only types in a fixed list produce a line; any other type is dropped without notice. A
 * last call for 9999 with count 1 runs after all blocks.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.FCI.Bloco9
{
    public class Registro9900 : Registro
    {
        private readonly IArquivo _arquivo;
        private readonly Alpha _tipoRegistro = new Alpha("TIPO_REGISTRO_SER_TOTALIZADO", 4, false, false, null);
        private readonly Numerico _quantidadeLinhasRegistroAnterior = new Numerico("QUANTIDADE_LINHAS_REGISTRO_ANTERIOR", 1, true, false, 0);

        public Registro9900(IArquivo registroCount) : base("9900")
        {
            _arquivo = registroCount;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_tipoRegistro);
            AddField(_quantidadeLinhasRegistroAnterior);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var bloco in _arquivo.Blocos)
            {
                AppendByBloco(stringBuilder, bloco as IBloco);
            }

            // 9999 is not in the list returned by GetRegistrosContadosBloco9, so as that list
            // stands this call writes nothing.
            AddRegistro(stringBuilder, "9999", 1);
        }

        private void AddRegistro(IStringBuilder stringBuilder, string registro, long pLinhas)
        {
            // Example: a pair ("5020", 3) writes a 9900 line with 5020 and 3, while ("5001", 1)
            // returns here and writes nothing.
            if (!GetRegistrosContadosBloco9().Contains(registro))
                return;

            _tipoRegistro.Value = registro;
            _quantidadeLinhasRegistroAnterior.Value = pLinhas;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// A new list is built on each call, and AddRegistro calls this once per pair.
        /// </summary>
        private static List<string> GetRegistrosContadosBloco9()
        {
            return new List<string>
            {
                "0000",
                "0010",
                "5020",
            };
        }

        private void AppendByBloco(IStringBuilder stringBuilder, IBloco bloco)
        {
            foreach (IRegistro registro in bloco.Registros)
            {
                AppendByRegistro(stringBuilder, registro);
            }
        }

        private void AppendByRegistro(IStringBuilder stringBuilder, IRegistro registro)
        {
            // One record can report counts for several types, and each pair is checked and written
            // separately.
            foreach (KeyValuePair<string, long> item in registro.GetCountSum())
            {
                AddRegistro(stringBuilder, item.Key, item.Value);
            }
        }
    }
}

using System.Collections.Generic;

namespace GaldeZa.DI.Sped
{
    /// <summary>Bloco do arquivo: escreve os seus registros na ordem.</summary>
    public class Bloco : IBloco
    {
        public IList<IRegistro> Registros { get; set; } = new List<IRegistro>();

        public virtual void AppendBlock(IStringBuilder stringBuilder)
        {
            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }
    }
}

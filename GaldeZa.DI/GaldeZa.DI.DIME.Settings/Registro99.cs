/*
 * Writes a single record 99 line carrying a record count and a declaration count fixed at 1. The
 * record count adds, for every block in the file, one plus the sum of its records' GetCountSum
 * values.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro99 : RegistroDime
    {
        private readonly IDimeStore _dimeStore;
        private readonly IArquivo _arquivo;
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true, null);
        private readonly NumericoGiaSp _qtdeRegistros = new NumericoGiaSp("QtdeRegistros", 5, true, true, 0);
        private readonly NumericoGiaSp _qtdeDeclaracoes = new NumericoGiaSp("QtdeDeclaracoes", 5, true, true, 0);

        public Registro99(IDimeStore dimeStore, IArquivo arquivo) : base("99")
        {
            _dimeStore = dimeStore;
            _arquivo = arquivo;
            AddFields();
        }

        private void AddFields()
        {
            base.AddField(_quadro);
            base.AddField(_qtdeRegistros);
            base.AddField(_qtdeDeclaracoes);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Each block is cast to IBlocoDime before its records are counted.
            long qtdeRegistrosTotal = _arquivo.Blocos.Sum(bloco => GetCountSum(bloco as IBlocoDime));
            
            _quadro.Value = string.Empty;
            _qtdeRegistros.Value = qtdeRegistrosTotal;
            // The declaration count is always written as 1, whatever the contents of the file.
            _qtdeDeclaracoes.Value = 1;
            AppendLine(stringBuilder);
        }

        private long GetCountSum(IBlocoDime bloco)
        {
            // Each block adds 1 on top of its records' counts. For example, two blocks whose
            // records sum to 3 and 5 give 4 + 6 = 10.
            return 1 + bloco.Registros.Sum(registro => registro.GetCountSum());
        }
    }
}

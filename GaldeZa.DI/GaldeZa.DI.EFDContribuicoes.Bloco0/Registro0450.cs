/*
 * Writes one 0450 line for each complementary-information entry that belongs to the establishment
 * passed by the caller. The two field objects are reused across entries. Each loop pass overwrites
 * the code and text and then calls AppendLine, which writes the values currently held.
 */
using System;
using System.Linq;
using GaldeZa.DI.EFDContribuicoes.Store;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    class Registro0450 : Registro
    {
        readonly IContribStore _storeContrib;
        private readonly Alpha _codigo = new Alpha("COD_INF", 6, false);
        private readonly Alpha _texto = new Alpha("TXT", 255, false);
        public Registro0450(IContribStore storeContrib): base("0450")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_texto);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {            

            // FirstOrDefault reads only the first argument. A missing or null first argument
            // reaches the explicit exception, while a first argument of another type makes Cast
            // throw an invalid-cast error instead.
            var estabelecimento = chaveRegistroSuperior.Cast<Sped.Models.Estabelecimento>().FirstOrDefault()
                ?? throw new Exception($"{nameof(Sped.Models.Estabelecimento)} esperado e não foi passado");

            // Entries are matched on the establishment's Codigo, so an establishment with no
            // entries writes no lines at all.
            var infoComplementares = _storeContrib.InformacoesComplementares.Where(c => c.EstabelecimentoId == estabelecimento.Codigo);

            foreach (var item in infoComplementares)
            {
                _codigo.Value = item.Codigo;
                // Accents are removed and whitespace is trimmed at both ends before the text is
                // stored in the field.
                _texto.Value = item.Texto.NoAccents().TrimStart().TrimEnd();
                AppendLine(stringBuilder);
            }
        }
    }
}

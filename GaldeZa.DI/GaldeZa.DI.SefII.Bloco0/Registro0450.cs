/*
 * Writes one "0450" line per complementary information entry in the store. For that entry, every
 * child registered through AddRecordNorma then receives the entry's Norma and writes its own
 * lines. This keeps each child line directly after the 0450 line it belongs to.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    internal class Registro0450 : Registro
    {
        private readonly IStoreSef _parameterSef;
        private readonly Campos.Alpha _codigo = new Campos.Alpha("COD_INF", 6, false, true);
        private readonly Campos.Alpha _texto = new Campos.Alpha("TXT", 255, false, true);

        private readonly List<IRegistroInformacaoComplementar> registroFilhosInformacaoComplementars = new List<IRegistroInformacaoComplementar>();

        public Registro0450(IStoreSef parameterSef) : base("0450")
        {
            _parameterSef = parameterSef;
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_codigo);
            this.AddField(_texto);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var informacaoComplementar in _parameterSef.InformacoesComplementares)
            {
                _codigo.Value = informacaoComplementar.Codigo;
                // PadRight(10) appends spaces up to ten characters, so "abc" becomes "abc" plus
                // seven spaces; longer text is unchanged, and a null Texto throws before the line
                // is written.
                _texto.Value = informacaoComplementar.Texto.PadRight(10);
                AppendLine(stringBuilder);

                foreach (var registroNorma in registroFilhosInformacaoComplementars)
                    registroNorma.AppendNorma(stringBuilder, informacaoComplementar.Norma);
            }

        }

        /// <summary>
        /// AddRecord registers the child with the base, and its result is kept for the per-entry
        /// loop.
        /// </summary>
        public void AddRecordNorma(IRegistroInformacaoComplementar registro)
        {
            registroFilhosInformacaoComplementars.Add(AddRecord(registro));
        }
    }
}

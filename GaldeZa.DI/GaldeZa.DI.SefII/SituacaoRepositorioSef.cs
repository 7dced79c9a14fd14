/*
 * Translates a movement status code into a SEF status code using a fixed in-memory table built in
 * the constructor. Several movement codes share one SEF code: 00, 01 and 08 all give 00. A code
 * that is not in the table yields a new SituacaoSef that carries the caller's fallback SEF code.
 */
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.SefII
{
    public class SituacaoRepositorioSef
    {
        List<SituacaoSef> _situacaoSefs;

        public SituacaoRepositorioSef()
        {
            AdicionarSituacao();
        }

        /// <summary>
        /// Must run before any lookup; the constructor calls it, so _situacaoSefs is never null
        /// afterward.
        /// </summary>
        private void AdicionarSituacao()
        {
            _situacaoSefs = new List<SituacaoSef>()
            {
                new SituacaoSef { CodSituacaoSef = "00", CodSituacaoMov = "00"},
                new SituacaoSef { CodSituacaoSef = "00", CodSituacaoMov = "01"},
                new SituacaoSef { CodSituacaoSef = "90", CodSituacaoMov = "02"},
                new SituacaoSef { CodSituacaoSef = "90", CodSituacaoMov = "03"},
                new SituacaoSef { CodSituacaoSef = "80", CodSituacaoMov = "04"},
                new SituacaoSef { CodSituacaoSef = "81", CodSituacaoMov = "05"},
                new SituacaoSef { CodSituacaoSef = "20", CodSituacaoMov = "06"},
                new SituacaoSef { CodSituacaoSef = "20", CodSituacaoMov = "07"},
                new SituacaoSef { CodSituacaoSef = "00", CodSituacaoMov = "08"},
            };
        }

        /// <summary>
        /// Example: ("05", "X") finds the entry and returns SEF code "81", while ("99", "X")
        /// returns a new object with CodSituacaoSef "X" and CodSituacaoMov null. Matching uses
        /// exact string equality, so "5" does not match "05".
        /// </summary>
        public SituacaoSef GetBySituacao(string situacao, string situacaSef)
        {
            var result = _situacaoSefs.FirstOrDefault(c => c.CodSituacaoMov == situacao);

            if (result == null)
            {
                result = new SituacaoSef();
                result.CodSituacaoSef = situacaSef;
            }   

            return result;
        }
    }
}

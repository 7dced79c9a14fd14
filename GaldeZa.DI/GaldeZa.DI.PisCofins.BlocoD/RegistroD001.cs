/*
 * Builds the block D opening record and the tree of transport and service document records under
 * it, then writes them. The constructor assembles the tree once: one establishment record (D010)
 * holding D100 (unless the cumulative regime indicator is CompetenciaDetalhada), D200, D300, D350,
 * D500 and D600, each with its own child records, all sharing one contributor store. At write time
 * Append checks for movements of the block D models, writes the IND_MOV line, and only then lets
 * the children write.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    // ------------------------------------------------------------------------
    // Estrutura do registro:
    // #	REG	CAMPO	TIPO	TAM	DEC	OBRIGATÓRIO	O
    // 1	REG	CHAR	04		X		Texto fixo contendo ‘D001’
    // 2	IND_MOV	CHAR	1		X		0– Bloco com dados informados; 1 – Bloco sem dados informados.
    // ------------------------------------------------------------------------
    /// <summary>
    /// Registro do tipo:
    /// D001	NOTA FISCAL DE SERVIÇO DE TRANSPORTE (CÓD. 07), CONHECIMENTOS DE TRANSPORTE, PIS/PASEP E COFINS, MULTIMODAL DE CARGAS (CÓD. 08, 8B, 09) E NOTA FISCAL DE TRANSPORTE FERROVIÁRIO DE CARGA (CÓD. 27)
    /// </summary>
    public class RegistroD001 : Sped.RegistroAbertura
    {
        /// <summary>
        /// Passed to every record built in this tree, so all of them read from the same store.
        /// </summary>
        private readonly IContribStore _storeContrib;

        public RegistroD001(
            IContribStore storeContrib
        ) : base("D001")
        {
            _storeContrib = storeContrib;
            AddRegistroD010();
        }

        private void AddRegistroD010()
        {
            var registros = new List<Sped.IRegistroEstabelecimento>();

            // Under CompetenciaDetalhada, D100 is left out of the list entirely, so no D100 lines
            // and none of its D101/D105/D111 children are written for any establishment.
            if (_storeContrib.IndicadorRegimeCumulativo != RegimeCumulativoEnum.CompetenciaDetalhada)
                registros.Add(GetRegistroD100());

            // D010 writes each establishment's child records in the order of this list, so
            // reordering these lines changes the order of records in the output.
            registros.Add(GetRegistroD200());
            registros.Add(GetRegistroD300());
            registros.Add(GetRegistroD350());
            registros.Add(GetRegistroD500());
            registros.Add(GetRegistroD600());

            AddRecord(new RegistroD010(_storeContrib, registros));
        }

        private Sped.IRegistroEstabelecimento GetRegistroD600()
        {
            var registros = new List<Sped.IRegistroMovimentoFilho>
            {
                new RegistroD601(_storeContrib),
                new RegistroD605(_storeContrib),
                new RegistroD609(_storeContrib),
            };

            return new RegistroD600(_storeContrib, registros);
        }

        private Sped.IRegistroEstabelecimento GetRegistroD500()
        {
            var registros = new List<Sped.IRegistroMovimentoFilho>
            {
                new RegistroD501(_storeContrib),
                new RegistroD505(_storeContrib),
            };

            return new RegistroD500(_storeContrib, registros);
        }

        private Sped.IRegistroEstabelecimento GetRegistroD350()
        {
            var registros = new List<Sped.IRegistroMovimentoFilho>
            {
                new RegistroD359(_storeContrib)
            };

            return new RegistroD350(_storeContrib, registros);
        }

        private Sped.IRegistroEstabelecimento GetRegistroD300()
        {
            var registros = new List<Sped.IRegistroMovimentoFilho>
            {
                new RegistroD309(_storeContrib)
            };

            return new RegistroD300(_storeContrib, registros);
        }

        private Sped.IRegistroEstabelecimento GetRegistroD200()
        {
            var registros = new List<Sped.IRegistroMovimentoFilho>
            {
                new RegistroD201(_storeContrib),
                new RegistroD205(_storeContrib),
                new RegistroD209(_storeContrib)
            };

            return new RegistroD200(_storeContrib, registros);
        }

        private Sped.IRegistroEstabelecimento GetRegistroD100()
        {
            var registros = new List<Sped.IRegistroMovimentoFilho>
            {
                new RegistroD101(_storeContrib),
                new RegistroD105(_storeContrib),
                new RegistroD111(_storeContrib),
            };

            return new RegistroD100(_storeContrib, registros);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // When IsFinanceira returns true, nothing of block D is written, not even the D001
            // line.
            if (_storeContrib.IsFinanceira())
                return;

            // Only movements whose model is in BlocoD.modelosBlocoD count; a store holding only
            // other models gives temMovimentos false.
            var temMovimentos = !_storeContrib.Movimentos.SomenteModelos(BlocoD.modelosBlocoD).IsEmpty(); // existe movimentos?

            // IND_MOV is the inverse of temMovimentos: 0 means the block has data and 1 means it
            // is empty.
            AppendLineIndicadorMovimento(stringBuilder, (short)(temMovimentos ? 0 : 1));

            // With IND_MOV 1 nothing else is written under D001, so D010 and its children are
            // skipped instead of producing empty establishment lines.
            if (!temMovimentos)
                return;

            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }
    }
}

/*
 * Builds the opening record of block A, and in its constructor the fixed child tree A010 → A100 →
 * A110, A111, A120, A170, all sharing one store. When appended, it writes nothing when
 * IsFinanceira() is true. Otherwise it writes its movement indicator line and, only when movements
 * with the block A models exist, passes control to its children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoA
{
    public class RegistroA001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        public RegistroA001(IContribStore storeContrib) : base("A001")
        {
            _storeContrib = storeContrib;
            AddRegistroA010();
        }

        private void AddRegistroA010()
        {
            var registroA100 = GetRegistroA100();
            var registros = new List<IRegistro>{registroA100};
            // A010 gets the single A100 as its only child, and A100 holds the four child records.
            AddRecord(new RegistroA010(_storeContrib){ Registros = registros });
        }

        private IRegistro GetRegistroA100()
        {
            var registros = new List<IRegistro>
            {
                new RegistroA110(_storeContrib),
                new RegistroA111(_storeContrib),
                new RegistroA120(),
                new RegistroA170(_storeContrib)
            };

            var registro = new RegistroA100(_storeContrib)
            {
                Registros = registros
            };
            
            return registro;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // In this case not even the A001 line is written, so the whole subtree stays silent.
            if (_storeContrib.IsFinanceira())
            {
                return;
            }

            // Any movement whose model is in BlocoA.modelos counts; a store whose movements all
            // use other models gives false.
            var situacaoFiscalHasValue = _storeContrib.Movimentos.SomenteModelos(BlocoA.modelos).Any();
            // The indicator is 0 when such movements exist and 1 when none do.
            AppendLineIndicadorMovimento(stringBuilder, (Int16)(situacaoFiscalHasValue ? 0 : 1));

            // With indicator 1 only the A001 line is written, and A010 and everything below it are
            // skipped.
            if(!situacaoFiscalHasValue) 
                return;

            // Children are called with no key; A010 works out its establishments from the store
            // itself.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);                
            }

        }
    }
}

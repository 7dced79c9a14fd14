/*
 * Lookup table for FormaTributacaoLucroDacEnum, registered under Definition.TableName. The
 * constructor subscribes a handler to OnBeforeLoadValues. When the event fires, the handler fills
 * InicialValues with two instances of this class, Presumido and Real, each with an ID and a
 * Description.
 */
using GaldeZa.DI.DAC.Enuns;
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DAC.Enuns
{
    public class FormaTributacaoLucroDac : TableAdapterDomain<FormaTributacaoLucroDacEnum>
    {
        public FormaTributacaoLucroDac()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += FormaTributacaoLucro_OnBeforeLoadValues;
        }

        private void FormaTributacaoLucro_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new FormaTributacaoLucroDac { ID = FormaTributacaoLucroDacEnum.Presumido, Description = "Presumido" },
                new FormaTributacaoLucroDac { ID = FormaTributacaoLucroDacEnum.Real, Description =  "Real" }
            };
        }

       

        public struct Definition
        {
            public static readonly string TableName = "FormaTributacaoLucroDacEnum";
        }
    }
}

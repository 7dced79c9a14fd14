/*
 * Defines the GIA MS lookup tables, each a TableAdapterDomain over its own enum. Every class
 * passes its Definition.TableName to the base constructor and subscribes a handler to
 * OnBeforeLoadValues. That handler adds one instance per enum code, pairing the ID with a
 * description, to InicialValues. The base class decides when the event fires, so the entries are
 * added only at that point. Table names are static members of a nested Definition struct, so they
 * can be read without creating an adapter.
 */
using Obberel.DI;

namespace GaldeZa.DI.GIA.GiaMS.TabelasExternasGiaMs
{    
    public class JustificativaEstoque : TableAdapterDomain<JustificativaEstoqueEnum>
    {
        public JustificativaEstoque()
            : base(Definition.TableName)
        {
            // Each entry built in the handler is itself a JustificativaEstoque, so building one
            // runs this constructor and the base constructor again. That entry's own handler runs
            // only if its event fires.
            OnBeforeLoadValues += new TableAdapterEventHandler(JustificativaEstoque_OnBeforeLoadValues);
        }

        private void JustificativaEstoque_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // The descriptions are plain text paired with each enum ID. The order of the Add calls
            // is the order in which the entries enter InicialValues.
            InicialValues.Add(new JustificativaEstoque { ID = JustificativaEstoqueEnum.NaoComercializaMercadorias, Description = "Nao Comercializa Mercadorias" });
            InicialValues.Add(new JustificativaEstoque { ID = JustificativaEstoqueEnum.EstoqueZerado, Description = "Estoque Zerado" });
            InicialValues.Add(new JustificativaEstoque { ID = JustificativaEstoqueEnum.EncerramentodeAtividades, Description = "Encerramento de Atividades" });
            InicialValues.Add(new JustificativaEstoque { ID = JustificativaEstoqueEnum.Outras, Description = "Outras" });
        }

        /// <summary>
        /// The constructor reads TableName here before the instance exists. This works because the
        /// field is static.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "JustificativaEstoqueGiaMs";
        }
    }

    /// <summary>
    /// Holds three justification codes: reactivation, start of activity after the period began, and
    /// a change in the delivery form.
    /// </summary>
    public class TipoCodigoJustificativaGia : TableAdapterDomain<TipoCodigoJustificativaGiaEnum>
    {
        public TipoCodigoJustificativaGia()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += new TableAdapterEventHandler(TipoCodigoJustificativaGia_OnBeforeLoadValues);
        }

        private void TipoCodigoJustificativaGia_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues.Add(new TipoCodigoJustificativaGia { ID = TipoCodigoJustificativaGiaEnum.ReativacaoAtividade, Description = "Reaticação de atividade do contribuinte" });
            InicialValues.Add(new TipoCodigoJustificativaGia { ID = TipoCodigoJustificativaGiaEnum.InicioAtividade, Description = "Inicio de atividade apos inicio de período" });
            InicialValues.Add(new TipoCodigoJustificativaGia { ID = TipoCodigoJustificativaGiaEnum.MudancaFormaEntrega, Description = "Mudança na forma de entrega" });
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoCodigoJustificativaGiaMs";
        }
    }
    
    /// <summary>
    /// Holds the return types. RegistroGiaMs writes ParametroGiaMs.TipoGia into a one-character
    /// code field after converting the enum to short. Any enum value with more than one digit is
    /// cut, and a warning is logged.
    /// </summary>
    public class TipoGia : TableAdapterDomain<TipoGiaEnum>
    {
        public TipoGia()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += new TableAdapterEventHandler(TipoGia_OnBeforeLoadValues);
        }

        private void TipoGia_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues.Add(new TipoGia { ID = TipoGiaEnum.Normal, Description = "Normal" });
            InicialValues.Add(new TipoGia { ID = TipoGiaEnum.Encerramento, Description = "Encerramento" });
            InicialValues.Add(new TipoGia { ID = TipoGiaEnum.Retificadora, Description = "Retificadora" });
            InicialValues.Add(new TipoGia { ID = TipoGiaEnum.SemMovimento, Description = "Sem Movimento" });
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoGiaMs";
        }
    }

    /// <summary>
    /// Lists the same four options as TipoGia, but with its own enum and table name, so the two
    /// tables are loaded independently.
    /// </summary>
    public class TipoGiaSubstituida : TableAdapterDomain<TipoGiaSubstituidaEnum>
    {
        public TipoGiaSubstituida()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += new TableAdapterEventHandler(TipoGiaSubstituida_OnBeforeLoadValues);
        }

        private void TipoGiaSubstituida_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues.Add(new TipoGiaSubstituida { ID = TipoGiaSubstituidaEnum.Normal, Description = "Normal" });
            InicialValues.Add(new TipoGiaSubstituida { ID = TipoGiaSubstituidaEnum.Encerramento, Description = "Encerramento" });
            InicialValues.Add(new TipoGiaSubstituida { ID = TipoGiaSubstituidaEnum.Retificadora, Description = "Retificadora" });
            InicialValues.Add(new TipoGiaSubstituida { ID = TipoGiaSubstituidaEnum.SemMovimento, Description = "Sem Movimento" });
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoGiaSubstituidaMs";
        }
    }  

    /// <summary>
    /// Offers only three codes; unlike TipoGiaSubstituida, it has no Retificadora entry.
    /// </summary>
    public class TipoGiaSubstituta : TableAdapterDomain<TipoGiaSubstitutaEnum>
    {
        public TipoGiaSubstituta()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += new TableAdapterEventHandler(TipoGiaSubstituta_OnBeforeLoadValues);
        }

        private void TipoGiaSubstituta_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues.Add(new TipoGiaSubstituta { ID = TipoGiaSubstitutaEnum.Normal, Description = "Normal" });
            InicialValues.Add(new TipoGiaSubstituta { ID = TipoGiaSubstitutaEnum.Encerramento, Description = "Encerramento" });
            InicialValues.Add(new TipoGiaSubstituta { ID = TipoGiaSubstitutaEnum.SemMovimento, Description = "Sem Movimento" });
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoGiaSubstitutaMs";
        }
    }
    
    /// <summary>
    /// Holds the two movement directions, entry and exit.
    /// </summary>
    public class TipoMovimentacaoCodigo : TableAdapterDomain<TipoMovimentacaoCodigoEnum>
    {
        public TipoMovimentacaoCodigo()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += new TableAdapterEventHandler(TipoMovimentacaoCodigo_OnBeforeloadValues);
        }

        private void TipoMovimentacaoCodigo_OnBeforeloadValues(object Sender, TableAdapterEventArgs e)
        {            
            InicialValues.Add(new TipoMovimentacaoCodigo { ID = TipoMovimentacaoCodigoEnum.Entrada, Description = "Entrada" });
            InicialValues.Add(new TipoMovimentacaoCodigo { ID = TipoMovimentacaoCodigoEnum.Saida, Description = "Saida" });
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoMovimentacaoCodigoMs";
        }
    }

    /// <summary>
    /// Holds three tax regimes: estimate, microenterprise and normal.
    /// </summary>
    public class TipoRegimeTributarioGia : TableAdapterDomain<TipoRegimeTributarioGiaEnum>
    {
        public TipoRegimeTributarioGia()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += new TableAdapterEventHandler(TipoRegimeTributarioGia_OnBeforeLoadValues);
        }

        private void TipoRegimeTributarioGia_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues.Add(new TipoRegimeTributarioGia { ID = TipoRegimeTributarioGiaEnum.Estimativa, Description = "Estimativa" });
            InicialValues.Add(new TipoRegimeTributarioGia { ID = TipoRegimeTributarioGiaEnum.Microempresa, Description = "Microempresa" });
            InicialValues.Add(new TipoRegimeTributarioGia { ID = TipoRegimeTributarioGiaEnum.Normal, Description = "Normal" });
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoRegimeTributarioGiaMs";
        }
    }

    /// <summary>
    /// Holds the delivery forms. SetIdentificacao in RegistroGiaMs compares against
    /// FormaEntregaGiaMSEnum.Mensal to decide which month fields to fill.
    /// </summary>
    public class FormaEntregaGiaMS : TableAdapterDomain<FormaEntregaGiaMSEnum>
    {
        public FormaEntregaGiaMS()
            : base(Definition.TableName)
        {
            // The method-group form subscribes the handler just as the explicit
            // TableAdapterEventHandler does in the other classes.
            OnBeforeLoadValues += TipoFormaEntradaGiaSubstituida_OnBeforeLoadValues;
        }

        private void TipoFormaEntradaGiaSubstituida_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues.Add(new FormaEntregaGiaMS { ID = FormaEntregaGiaMSEnum.Mensal, Description = "Mensal" });
            InicialValues.Add(new FormaEntregaGiaMS { ID = FormaEntregaGiaMSEnum.Anual, Description = "Anual" });
        }

        public struct Definition
        {
            /// <summary>
            /// This table name does not follow the class name, so lookups must use
            /// Definition.TableName rather than a name derived from the class.
            /// </summary>
            public static readonly string TableName = "FormaEntradaGiaMS";
        }
    }
}

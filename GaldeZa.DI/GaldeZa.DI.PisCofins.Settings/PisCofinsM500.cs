/*
 * Maps one row of the PisCofinsM500 table and owns two child collections, the M505 and M510
 * records, which are kept in step with it. The constructor hooks the base class's events. Inserts
 * and updates both pass through ValidarCampos first, and afterwards both push the parent Id into
 * every child and save the children. Removal reloads the stored children, marks them for removal
 * and saves them. CarregarLinhas, or either CarregarRegistro method, replaces an in-memory list
 * with rows read from DBTaxOne filtered on this record's Id, so Id must already hold the parent's
 * value. Each scalar property is a typed view over one TableAdapterField.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using GaldeZa.DI.Ciap.Repositories;
using GaldeZa.DI.PisCofins.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM500 : TableAdapter
    {
        /// <summary>
        /// Only Id is declared with the extra arguments (11, 0, true, true). Every other field
        /// passes a column key, a label and either a DbType or a number.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        /// <summary>
        /// Text fields take a number in place of a DbType: 3 here and 1 for
        /// IndicadorCreditoDisponivel.
        /// </summary>
        private TableAdapterField m_TipoCredito = new TableAdapterField(FieldsName.TipoCredito, FieldsDescription.TipoCredito, 3);
        private TableAdapterField m_IndicadorCreditoOriundo = new TableAdapterField(FieldsName.IndicadorCreditoOriundo, FieldsDescription.IndicadorCreditoOriundo, System.Data.DbType.Int32);
        private TableAdapterField m_ValorBaseCalculo = new TableAdapterField(FieldsName.ValorBaseCalculo, FieldsDescription.ValorBaseCalculo, System.Data.DbType.Decimal);
        private TableAdapterField m_PercentualAliquota = new TableAdapterField(FieldsName.PercentualAliquota, FieldsDescription.PercentualAliquota, System.Data.DbType.Decimal);
        private TableAdapterField m_QuantidadeBaseCalculo = new TableAdapterField(FieldsName.QuantidadeBaseCalculo, FieldsDescription.QuantidadeBaseCalculo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAliquota = new TableAdapterField(FieldsName.ValorAliquota, FieldsDescription.ValorAliquota, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorCreditoApurado = new TableAdapterField(FieldsName.ValorCreditoApurado, FieldsDescription.ValorCreditoApurado, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAjusteAcrescimo = new TableAdapterField(FieldsName.ValorAjusteAcrescimo, FieldsDescription.ValorAjusteAcrescimo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAjusteReducao = new TableAdapterField(FieldsName.ValorAjusteReducao, FieldsDescription.ValorAjusteReducao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorCreditoDiferido = new TableAdapterField(FieldsName.ValorCreditoDiferido, FieldsDescription.ValorCreditoDiferido, System.Data.DbType.Decimal);
        private TableAdapterField m_IndicadorCreditoDisponivel = new TableAdapterField(FieldsName.IndicadorCreditoDisponivel, FieldsDescription.IndicadorCreditoDisponivel, 1);
        private TableAdapterField m_ValorCreditoDisponivel = new TableAdapterField(FieldsName.ValorCreditoDisponivel, FieldsDescription.ValorCreditoDisponivel, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorCreditoDescontado = new TableAdapterField(FieldsName.ValorCreditoDescontado, FieldsDescription.ValorCreditoDescontado, System.Data.DbType.Decimal);
        private TableAdapterField m_SaldoCreditos = new TableAdapterField(FieldsName.SaldoCreditos, FieldsDescription.SaldoCreditos, System.Data.DbType.Decimal);
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, System.Data.DbType.Int32);
        private TableAdapterField m_GeradosManualmente = new TableAdapterField(FieldsName.GeradosManualmente, FieldsDescription.GeradosManualmente, System.Data.DbType.Boolean);

        /// <summary>
        /// Starts as an empty list so the after-add handler can stamp and save it even when nothing
        /// was loaded. CarregarRegistro505 swaps in a whole new list instead of adding to this one.
        /// </summary>
        public List<PisCofinsM505> RegistrosM505 { get; set; } = new List<PisCofinsM505>();

        /// <summary>
        /// Same pattern as RegistrosM505, but CarregarRegistro510 also loads each line's 515
        /// records.
        /// </summary>
        public List<PisCofinsM510> RegistrosM510 { get; set; } = new List<PisCofinsM510>();

        public PisCofinsM500() : base(Definition.TableName, false)
        {
            // Add and update share both handlers, with validation before and the child save after.
            // An update therefore rewrites every child currently in the lists, not just the parent
            // row.
            OnBeforeAdd += PisCofinsM500_OnBeforeAdd;
            OnBeforeUpdate += PisCofinsM500_OnBeforeAdd;

            OnAfterAdd += PisCofinsM500_OnAfterAdd;
            OnAfterUpdate += PisCofinsM500_OnAfterAdd;
            // Removal has an after-handler only, so nothing is validated before a remove.
            OnAfterRemove += PisCofinsM500_OnAfterRemove;
        }

        /// <summary>
        /// Despite its name, this handler also runs before updates. It only delegates to
        /// ValidarCampos.
        /// </summary>
        private void PisCofinsM500_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        /// <summary>
        /// Runs after the parent is written, so the children receive the Id the parent holds at
        /// that moment. Example: with Id 42, every M505 and then every M510 in memory gets
        /// PisCofinsM500Id = 42 before its SaveLines call. An empty list results in SaveLines being
        /// called with no items.
        /// </summary>
        private void PisCofinsM500_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            RegistrosM505.ForEach(m => m.PisCofinsM500Id = Id);
            SaveLines(RegistrosM505);

            RegistrosM510.ForEach(m => m.PisCofinsM500Id = Id);
            SaveLines(RegistrosM510);
        }

        /// <summary>
        /// Works from stored rows rather than the in-memory lists. Each list is reloaded by
        /// PisCofinsM500Id = Id, which discards children that were added in memory but never saved.
        /// Every reloaded item is then set to eState.Remove before SaveLines. M505 is handled
        /// before M510.
        /// </summary>
        private void PisCofinsM500_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            CarregarRegistro505();
            RegistrosM505.SetState(Obberel.DI.eState.Remove);
            SaveLines(RegistrosM505);

            // Reloading M510 also runs CarregarRegistros515 on each line before the lines are
            // marked for removal.
            CarregarRegistro510();
            RegistrosM510.SetState(Obberel.DI.eState.Remove);
            SaveLines(RegistrosM510);
        }

        /// <summary>
        /// Loads M505 and then M510, which includes each M510's 515 records. Any unsaved items in
        /// either list are replaced.
        /// </summary>
        public void CarregarLinhas()
        {
            CarregarRegistro505();
            CarregarRegistro510();
        }

        public void CarregarRegistro505()
        {
            // Matches rows whose PisCofinsM500Id column equals this record's Id. An Id that was
            // never set filters on whatever GetInt32 returns for it.
            RegistrosM505 = DBTaxOne.GetAll<PisCofinsM505>(new KeyValuePair<string, object>(PisCofinsM505.FieldsName.PisCofinsM500Id, Id));
        }

        public void CarregarRegistro510()
        {
            RegistrosM510 = DBTaxOne.GetAll<PisCofinsM510>(new KeyValuePair<string, object>(PisCofinsM510.FieldsName.PisCofinsM500Id, Id));

            // Runs one further load per M510 line, so loading cost grows with the number of M510
            // records.
            RegistrosM510.ForEach(c => c.CarregarRegistros515());
                
        }

        /// <summary>
        /// Runs this() first so the event handlers are attached, then CopyBy copies the field
        /// values. The child lists are not touched here; they start empty.
        /// </summary>
        public PisCofinsM500(PisCofinsM500 ppisCofinsM500) : this()
        {
            CopyBy(ppisCofinsM500);
        }

        /// <summary>
        /// Checks three fields in this order and throws a plain Exception on the first one that
        /// fails. The message repeats the field's label as literal text instead of reading
        /// FieldsDescription.
        /// </summary>
        private void ValidarCampos()
        {
            // A date equal to DateTime.MinValue is treated as not filled in.
            if (DocDate == DateTime.MinValue)
                throw new Exception("O campo [Data de Operação] é obrigatório");

            // Only negative values are rejected: 0 passes, while -1 throws.
            if (IndicadorCreditoOriundo < 0)
                throw new Exception("O campo [Indicador de Crédito Oriundo de] é obrigatório");

            // Null, "" and whitespace-only values such as " " are all rejected.
            if (string.IsNullOrWhiteSpace(IndicadorCreditoDisponivel))
                throw new Exception("O campo [Indicador de Crédito Disponível] é obrigatório");
        }

        public int Id
        {
            set
            {
                m_Id.Value = value;
            }
            get
            {
                return m_Id.GetInt32();
            }
        }

        public int EntidadeId
        {
            set
            {
                m_EntidadeId.Value = value;
            }
            get
            {
                return m_EntidadeId.GetInt32();
            }
        }

        public DateTime DocDate
        {
            set
            {
                m_DocDate.Value = value;
            }
            get
            {
                return m_DocDate.GetDateTime();
            }
        }

        public string TipoCredito
        {
            set
            {
                m_TipoCredito.Value = value;
            }
            get
            {
                return m_TipoCredito.GetString();
            }
        }

        /// <summary>
        /// An int, unlike the one-character text field IndicadorCreditoDisponivel, so ValidarCampos
        /// tests it by sign rather than by emptiness.
        /// </summary>
        public int IndicadorCreditoOriundo
        {
            set
            {
                m_IndicadorCreditoOriundo.Value = value;
            }
            get
            {
                return m_IndicadorCreditoOriundo.GetInt32();
            }
        }
                
        public decimal ValorBaseCalculo
        {
            set
            {
                m_ValorBaseCalculo.Value = value;
            }
            get
            {
                return m_ValorBaseCalculo.GetDecimal();
            }
        }
        
        public decimal PercentualAliquota
        {
            set
            {
                m_PercentualAliquota.Value = value;
            }
            get
            {
                return m_PercentualAliquota.GetDecimal();
            }
        }

        public decimal QuantidadeBaseCalculo
        {
            set
            {
                m_QuantidadeBaseCalculo.Value = value;
            }
            get
            {
                return m_QuantidadeBaseCalculo.GetDecimal();
            }
        }

        public decimal ValorAliquota
        {
            set
            {
                m_ValorAliquota.Value = value;
            }
            get
            {
                return m_ValorAliquota.GetDecimal();
            }
        }

        public decimal ValorCreditoApurado
        {
            set
            {
                m_ValorCreditoApurado.Value = value;
            }
            get
            {
                return m_ValorCreditoApurado.GetDecimal();
            }
        }

        public decimal ValorAjusteAcrescimo
        {
            set
            {
                m_ValorAjusteAcrescimo.Value = value;
            }
            get
            {
                return m_ValorAjusteAcrescimo.GetDecimal();
            }
        }

        public decimal ValorAjusteReducao
        {
            set
            {
                m_ValorAjusteReducao.Value = value;
            }
            get
            {
                return m_ValorAjusteReducao.GetDecimal();
            }
        }

        public decimal ValorCreditoDiferido
        {
            set
            {
                m_ValorCreditoDiferido.Value = value;
            }
            get
            {
                return m_ValorCreditoDiferido.GetDecimal();
            }
        }

        /// <summary>
        /// Backed by the one-character text field. ValidarCampos requires it to contain a
        /// non-whitespace value before any add or update.
        /// </summary>
        public string IndicadorCreditoDisponivel
        {
            set
            {
                m_IndicadorCreditoDisponivel.Value = value;
            }
            get
            {
                return m_IndicadorCreditoDisponivel.GetString();
            }
        }

        public decimal ValorCreditoDisponivel
        {
            set
            {
                m_ValorCreditoDisponivel.Value = value;
            }
            get
            {
                return m_ValorCreditoDisponivel.GetDecimal();
            }
        }

        public decimal ValorCreditoDescontado
        {
            set
            {
                m_ValorCreditoDescontado.Value = value;
            }
            get
            {
                return m_ValorCreditoDescontado.GetDecimal();
            }
        }

        public decimal SaldoCreditos
        {
            set
            {
                m_SaldoCreditos.Value = value;
            }
            get
            {
                return m_SaldoCreditos.GetDecimal();
            }
        }

        public int PisCofinsSettingId
        {
            set
            {
                m_PisCofinsSettingId.Value = value;
            }
            get
            {
                return m_PisCofinsSettingId.GetInt32();
            }
        }

        public bool GeradosManualmente
        {
            set
            {
                m_GeradosManualmente.Value = value;
            }
            get
            {
                return m_GeradosManualmente.GetBoolean();
                
            }
        }

        /// <summary>
        /// The table name passed to the base constructor along with false.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM500";
        }

        /// <summary>
        /// Column keys, passed as the first argument of each field constructor above.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DocDate = "DocDate";
            public static readonly string TipoCredito = "TipoCredito";
            public static readonly string IndicadorCreditoOriundo = "IndicadorCreditoOriundo";
            public static readonly string ValorBaseCalculo = "ValorBaseCalculo";
            public static readonly string PercentualAliquota = "PercentualAliquota";
            public static readonly string QuantidadeBaseCalculo = "QuantidadeBaseCalculo";
            public static readonly string ValorAliquota = "ValorAliquota";
            public static readonly string ValorCreditoApurado = "ValorCreditoApurado";
            public static readonly string ValorAjusteAcrescimo = "ValorAjusteAcrescimo";
            public static readonly string ValorAjusteReducao = "ValorAjusteReducao";
            public static readonly string ValorCreditoDiferido = "ValorCreditoDiferido";
            public static readonly string IndicadorCreditoDisponivel = "IndicadorCreditoDisponivel";
            public static readonly string ValorCreditoDisponivel = "ValorCreditoDisponivel";
            public static readonly string ValorCreditoDescontado = "ValorCreditoDescontado";
            public static readonly string SaldoCreditos = "SaldoCreditos";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string GeradosManualmente = "GeradosManualmente";
        }

        /// <summary>
        /// Portuguese labels, passed as the second argument of each field constructor. The
        /// ValidarCampos messages copy three of these texts, so changing a label here leaves those
        /// messages as they are.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string TipoCredito = "Tipo Crédito";
            public static readonly string IndicadorCreditoOriundo = "Indicador de Crédito Oriundo de";
            public static readonly string ValorBaseCalculo = "Valor da Base de Cálculo";
            public static readonly string PercentualAliquota = "Percentual da Alíquota do PIS/PASEP";
            public static readonly string QuantidadeBaseCalculo = "Quantidade da Base de Cálculo";
            public static readonly string ValorAliquota = "Valor da Alíquota do PIS/PASEP";
            public static readonly string ValorCreditoApurado = "Valor do Crédito Apurado";
            public static readonly string ValorAjusteAcrescimo = "Valor dos Ajustes de Acréscimo ";
            public static readonly string ValorAjusteReducao = "Valor dos Ajustes de Redução";
            public static readonly string ValorCreditoDiferido = "Valor do Crédito Diferido";
            public static readonly string IndicadorCreditoDisponivel = "Indicador de Crédito Disponível";
            public static readonly string ValorCreditoDisponivel = "Valor do Crédito Disponível";
            public static readonly string ValorCreditoDescontado = "Valor do Crédito Disponível, Descontado da Contribuição";
            public static readonly string SaldoCreditos = "Saldo de Créditos a utilizar em períodos futuros";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly string GeradosManualmente = "Gerados Manualmente";
        }
    }
}

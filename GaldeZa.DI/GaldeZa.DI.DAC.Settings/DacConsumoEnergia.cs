/*
 * Maps one row of the DacConsumoEnergia table, a meter number and its consumption tied to a
 * Registro1300Id, and saves it as an insert or an update depending on its Id.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.DAC.Settings
{
    public class DacConsumoEnergia : TableAdapter
    {
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_Registro1300Id = new TableAdapterField(FieldsName.Registro1300Id, FieldsDescription.Registro1300Id, DbType.Int32);
        private readonly TableAdapterField m_NumeroMedidor = new TableAdapterField(FieldsName.NumeroMedidor, FieldsDescription.NumeroMedidor, DbType.Int32);
        private readonly TableAdapterField m_Consumo = new TableAdapterField(FieldsName.Consumo, FieldsDescription.Consumo, DbType.Int32);

        /// <summary>
        /// The table name handed to the base constructor; FieldsName holds the column names the
        /// fields are built from, and FieldsDescription holds the display label for each column.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DacConsumoEnergia";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Registro1300Id = "Registro1300Id";
            public static readonly string NumeroMedidor = "NumeroMedidor";
            public static readonly string Consumo = "Consumo";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string Registro1300Id = "Registro1300Id";
            public static readonly string NumeroMedidor = "Número Do Medidor";
            public static readonly string Consumo = "Consumo de Energia";
        }

        public DacConsumoEnergia() : base(Definition.TableName, false)
        {

        }

        public int Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }
        public int Registro1300Id
        {
            get
            {
                return m_Registro1300Id.GetInt32();
            }
            set
            {
                m_Registro1300Id.Value = value;
            }
        }
        /// <summary>
        /// Reads and writes the NumeroMedidor column even though the property is called
        /// NumeroDoLacre, so code looking for a NumeroMedidor property on this class will not find
        /// one.
        /// </summary>
        public int NumeroDoLacre
        {
            get
            {
                return m_NumeroMedidor.GetInt32();
            }
            set
            {
                m_NumeroMedidor.Value = value;
            }
        }
        public int Consumo
        {
            get
            {
                return m_Consumo.GetInt32();
            }
            set
            {
                m_Consumo.Value = value;
            }
        }

        /// <summary>
        /// Picks the record state from Id before calling DBGaldeZa.Save: a row loaded with Id 15 is
        /// saved as Modified, while an object whose Id is 0 or negative is saved as Added.
        /// </summary>
        public void Salvar()
        {
            if (this.Id > 0)
            {
                base.StateRecord = eState.Modified;
            }
            else
            {
                base.StateRecord = eState.Added;
            }
            DBGaldeZa.Save(this);
        }
    }
}

/*
 * Represents the SequenceModel table as a TableAdapter with a string ModelID and a ModelName. A
 * fixed list of seed rows is appended to InicialValues when the base raises OnBeforeLoadValues.
 * Before each add, a handler rejects an empty ModelID and any ModelID that a key lookup already
 * finds. That lookup uses a separate adapter, so this object's own fields are not changed by the
 * check. GetByKey(string) stores the key in ModelID and then runs the base lookup, which takes no
 * argument.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;


namespace GaldeZa.DI.ModelosFiscais
{
    public class SequenceModel : TableAdapter
    {
        /// <summary>
        /// Registers the add check, turns on InicialValue, names ModelID as InicialFieldName and
        /// then wires the seed handler.
        /// </summary>
        public SequenceModel() : base("SequenceModel", false)

        {
            this.OnBeforeAdd += SequenceModel_OnBeforeAdd;
            this.InicialValue = true;
            this.InicialFieldName = FieldsName.ModelID;
            this.OnBeforeLoadValues += SequenceModel_OnBeforeLoadValues;
        }

        /// <summary>
        /// Builds one SequenceModel per seed row through DBGaldeZa.CreateObject, setting only
        /// ModelID and ModelName, and collects them in lt before adding them all at once. The IDs
        /// are strings and are not contiguous; for example, "27" and "40" to "43" do not appear. A
        /// new row can take an unused ID, but the add check rejects any ID already stored.
        /// </summary>
        private void SequenceModel_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            List<TableAdapter> lt = new List<TableAdapter>();
            // The variable takes the type SequenceModel from this cast and is reused for every row
            // below. Because lt keeps each object as it is added, reassigning the variable does
            // not change rows already in the list.
            var adapter = (SequenceModel)DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "0";
            adapter.ModelName = "Impresso por SAP Business One";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "1";
            adapter.ModelName = "Modelo 1";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "2";
            // Some names, such as this one and "Modelo 2-A ", keep a trailing space exactly as
            // written.
            adapter.ModelName = "Modelo 1-A ";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "3";
            adapter.ModelName = "Modelo 2";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "4";
            adapter.ModelName = "Modelo 2-A ";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "5";
            adapter.ModelName = "Modelo 4";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "6";
            adapter.ModelName = "Modelo 6";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "7";
            adapter.ModelName = "Modelo 7";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "8";
            adapter.ModelName = "Modelo 8";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "9";
            adapter.ModelName = "Modelo 10";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "10";
            adapter.ModelName = "Modelo 11";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "11";
            adapter.ModelName = "Modelo 13";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "12";
            adapter.ModelName = "Modelo 14";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "13";
            adapter.ModelName = "Modelo 15";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "14";
            adapter.ModelName = "Modelo 16";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "15";
            adapter.ModelName = "Modelo 17";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "16";
            adapter.ModelName = "Modelo 18";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "17";
            adapter.ModelName = "Modelo 20";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "18";
            adapter.ModelName = "Modelo 21";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "19";
            adapter.ModelName = "Modelo 22";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "20";
            adapter.ModelName = "Modelo 25";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "21";
            adapter.ModelName = "Serviço de Nota Fiscal";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "22";
            adapter.ModelName = "NFFS";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "23";
            adapter.ModelName = "RPA";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "24";
            adapter.ModelName = "CF";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "25";
            adapter.ModelName = "NFSS";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "26";
            adapter.ModelName = "R";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "28";
            adapter.ModelName = "FAT";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "29";
            adapter.ModelName = "Modelo 1F";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "30";
            adapter.ModelName = "Modelo 1AF";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "31";
            adapter.ModelName = "Modelo 4F";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "32";
            adapter.ModelName = "Modelo 7F";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "33";
            adapter.ModelName = "Modelo 9";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "34";
            adapter.ModelName = "Modelo 21F";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "35";
            adapter.ModelName = "Modelo 22F";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "36";
            adapter.ModelName = "Modelo 24";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "37";
            adapter.ModelName = "Outros";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "38";
            adapter.ModelName = "Nada";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "39";
            adapter.ModelName = "NFe";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "44";
            adapter.ModelName = "Modelo CT-e";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "45";
            adapter.ModelName = "Modelo 57";
            lt.Add(adapter);
            adapter = DBGaldeZa.CreateObject<SequenceModel>();
            adapter.ModelID = "46";
            adapter.ModelName = "NFS-e";
            lt.Add(adapter);

            // AddRange appends to whatever InicialValues already holds, so each call adds this
            // whole set of rows to the list.
            this.InicialValues.AddRange(lt); ;
        }

        /// <summary>
        /// Throws to stop the add in two cases. The first is a null or empty ModelID. The second is
        /// a lookup by a new adapter that finds a row with the same ModelID; for example, adding
        /// "46" when row "46" is stored raises the uniqueness message.
        /// </summary>
        private void SequenceModel_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            if (string.IsNullOrEmpty(this.ModelID))
            {
                throw new Exception("O ID não pode ser nulo");
            }

            // A separate adapter runs the lookup so that loading the found row does not overwrite
            // this object's pending values.
            if (DBGaldeZa.CreateObject<SequenceModel>().GetByKey(this.ModelID))
            {
                throw new Exception("O código do modelo deve ser único");
            }
        }

        /// <summary>
        /// ModelID is declared like ModeloFiscal's ID field, as a string of size 10 with the flags
        /// true and false. ModelName passes only a name, null and a size of 100.
        /// </summary>
        readonly TableAdapterField m_ModelID = new TableAdapterField(FieldsName.ModelID,
                                                                          null,
                                                                          DbType.String, 10, null, true, false);

        readonly TableAdapterField m_ModelName = new TableAdapterField(FieldsName.ModelName,
                                                                          null,
                                                                          100);

        public string ModelID
        {
            get
            {
                return this.m_ModelID.GetString();
            }

            set
            {
                this.m_ModelID.Value = value;
            }
        }
        public string ModelName
        {
            get
            {
                return this.m_ModelName.GetString();
            }

            set
            {
                this.m_ModelName.Value = value;
            }
        }
        /// <summary>
        /// Stores the key in ModelID first because the base GetByKey takes no argument, and then
        /// returns that lookup's bool. ModelID keeps the value pModelID afterwards.
        /// </summary>
        public bool GetByKey(string pModelID)
        {
            this.ModelID = pModelID;
            return this.GetByKey();
        }

        /// <summary>
        /// Column names; ModelID is also given to InicialFieldName in the constructor.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ModelID = "ModelID";
            public static readonly string ModelName = "ModelName";
        }
    }
}

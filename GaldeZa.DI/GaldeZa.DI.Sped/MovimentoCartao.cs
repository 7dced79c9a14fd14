/*
 * Holds one row of values as auto-properties and names them through two nested structs of static
 * readonly strings. Here FieldsDescription repeats FieldsName exactly, because each description
 * string is the same as its name. Every property has a matching entry in both structs. The class
 * has no logic, and unset values keep their language defaults.
 */
using System;
using System.Net.NetworkInformation;

namespace GaldeZa.DI.Sped
{
    public class MovimentoCartao
    {
        public struct FieldsName
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string AbsId = "AbsId";
            public static readonly string CreditCard = "CreditCard";
            public static readonly string CardName = "CardName";
            public static readonly string CrTypeCode = "CrTypeCode";
            public static readonly string PayDate = "PayDate";
            public static readonly string AddPmntSum = "AddPmntSum";
            public static readonly string CreditSum = "CreditSum";
            public static readonly string CreditRate = "CreditRate";
            public static readonly string RctAbs = "RctAbs";
            public static readonly string RcptLineId = "RcptLineId";
            public static readonly string CreditAcct = "CreditAcct";
            public static readonly string CardCode = "CardCode";
            public static readonly string CreateDate = "CreateDate";
        }

        /// <summary>
        /// Changing a text here for display leaves FieldsName untouched, so the two structs can
        /// diverge without affecting code that keys on the names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string AbsId = "AbsId";
            public static readonly string CreditCard = "CreditCard";
            public static readonly string CardName = "CardName";
            public static readonly string CrTypeCode = "CrTypeCode";
            public static readonly string PayDate = "PayDate";
            public static readonly string AddPmntSum = "AddPmntSum";
            public static readonly string CreditSum = "CreditSum";
            public static readonly string CreditRate = "CreditRate";
            public static readonly string RctAbs = "RctAbs";
            public static readonly string RcptLineId = "RcptLineId";
            public static readonly string CreditAcct = "CreditAcct";
            public static readonly string CardCode = "CardCode";
            public static readonly string CreateDate = "CreateDate";
        }

        public int Entidade { get; set; }
        public int AbsId { get; set; }
        public int CreditCard { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public int CrTypeCode { get; set; }
        /// <summary>
        /// PayDate and CreateDate are non-nullable DateTime, so a missing date reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime PayDate { get; set; }
        /// <summary>
        /// AddPmntSum, CreditSum and CreditRate are plain decimals, and no relation among them is
        /// computed in this class.
        /// </summary>
        public decimal AddPmntSum { get; set; }
        public decimal CreditSum { get; set; }
        public decimal CreditRate { get; set; }
        public int RctAbs { get; set; }
        public int RcptLineId { get; set; }
        public string CreditAcct { get; set; }
        public DateTime CreateDate { get; set; }
    }
}

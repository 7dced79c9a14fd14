/*
 * Turns an enum value into display text by reading the DescriptionAttribute on its field through
 * reflection, and falls back to the value's name when no such attribute exists.
 */
namespace GaldeZa.DI.Helpers
{
    using System;
    using System.ComponentModel;
    using System.Reflection;

    public static class AuxiliarEnum
    {
        #region Métodos Extension

        /// <summary>
        /// Finds the field named by ToString() and returns the first DescriptionAttribute's text,
        /// so a member without the attribute yields its own name.
        /// </summary>
        public static string ObterDescricao(this System.Enum classeEnum)
        {
            var camposDoEnum = ObterCampos(classeEnum);
            var atributos = ObterAtributos<DescriptionAttribute>(camposDoEnum);
            return atributos.Length > 0 ? atributos[0].Description : classeEnum.ToString();
        }

        #endregion


        public static FieldInfo ObterCampos(System.Enum enumeravel) =>
            enumeravel.GetType().GetField(enumeravel.ToString());

        /// <summary>
        /// Passes inherit = false and casts the returned array to T[].
        /// </summary>
        public static T[] ObterAtributos<T>(FieldInfo camposDoEnum)
            where T : Attribute =>
            (T[])camposDoEnum.GetCustomAttributes(typeof(T), false);
    }
}

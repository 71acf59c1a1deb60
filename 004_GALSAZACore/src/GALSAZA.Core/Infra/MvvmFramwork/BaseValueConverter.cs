using System;
using System.Globalization;
using MvvmCross.Converters;

namespace GALSAZA.Core.Infra.MvvmFramwork
{
    public abstract class BaseValueConverter<TFrom, TTo> : MvxValueConverter<TFrom, TTo>
    {
    }
}

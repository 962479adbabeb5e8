/*
 * An empty view model. Nothing here clears IsLoading, so it stays true.
 */
using Bratalor.Central.Store.Domain.Common.ViewModels;

namespace Bratalor.Central.Store.Domain.Common.Models
{
    public class StoreCurrencySelectorComponentViewModel : BaseViewModel
    {
    }
}

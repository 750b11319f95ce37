/*
 * Declares a single call that fetches a MingleResponse status for the client.
 */
using System.Threading.Tasks;
using Shared.Responses.Mingle;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Mingle
{
    public interface IMingleManager : IManager
    {
        Task<IResult<MingleResponse>> GetStatusAsync();
    }
}

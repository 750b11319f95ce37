/*
 * Declares the client-side calls for ticket groups and their prices, with paged listings and add,
 * edit and delete by id.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.TicketGroup;
using Shared.Responses.Exhibition.TicketGroup;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form
{
public interface ITicketGroupManager : IManager
{
    /// <summary>
    /// Prices are listed for one group, chosen by groupId, alongside page and size.
    /// </summary>
    Task<IResult<PaginatedList<TicketGroupPriceResponse>>> GetAllPricesAsync(int groupId,int page, int size);
    Task<IResult<PaginatedList<TicketGroupResponse>>> GetAllAsync(int page, int size);
    Task<IResult<TicketGroupResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(TicketGroupRequest request);
    Task<IResult<string>> EditAsync(TicketGroupRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

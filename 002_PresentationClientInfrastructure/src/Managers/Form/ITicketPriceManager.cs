/*
 * Declares the client-side calls for ticket prices, where every call, including lookup, edit and
 * delete by price id, also takes a ticket id.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.TicketPrice;
using Shared.Responses.Exhibition.TicketPrice;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form
{
public interface ITicketPriceManager : IManager
{
    Task<IResult<PaginatedList<TicketPriceResponse>>> GetAllAsync(int page, int size,int ticketId);
    Task<IResult<TicketPriceResponse>> GetByIdAsync(int Id, int ticketId);
    Task<IResult<string>> AddAsync(TicketPriceRequest request, int ticketId);
    Task<IResult<string>> EditAsync(TicketPriceRequest request, int ticketId);
    Task<IResult<string>> DeleteAsync(int Id, int ticketId);
}
}

/*
 * Declares the client-side calls for tickets: assigning them to a user, buying them, three paged
 * listings, and lookup, add, edit and delete by id.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.Ticket;
using Shared.Responses.Exhibition.Payment;
using Shared.Responses.Exhibition.Ticket;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Form
{
public interface ITicketManager : IManager
{
    Task<IResult<string>> AssignTicketsToUserAsync(AssignTicketsToUserRequest request);
    /// <summary>
    /// Buying yields an InvoiceResponse, the type that IPaymentManager also returns, rather than a
    /// string.
    /// </summary>
    Task<IResult<InvoiceResponse>> BuyTicketsAsync(BuyTicketsRequest request);
    Task<IResult<PaginatedList<TicketResponse>>> GetAllAsync(int page, int size);
    /// <summary>
    /// This and GetUserTicketsAsync share one signature; only their names tell them apart.
    /// </summary>
    Task<IResult<PaginatedList<TicketResponse>>> GetAllForUserAsync(int page, int size);
    Task<IResult<PaginatedList<TicketResponse>>> GetUserTicketsAsync(int page, int size);
    Task<IResult<TicketResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(TicketRequest request);
    Task<IResult<string>> EditAsync(TicketRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
}
}

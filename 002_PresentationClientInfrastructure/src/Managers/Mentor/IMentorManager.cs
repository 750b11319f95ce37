/*
 * Declares the client-side calls for mentors and for sign-ups to them. Mentors have paged listing,
 * lookup, add, edit and delete. Sign-ups are registered and listed as RegisterMentorResponse
 * values.
 */
using System.Threading.Tasks;
using Shared.Requests.Exhibition.Mentor;
using Shared.Responses.Exhibition.Mentor;
using Shared.Wrapper;

namespace Presentation.Client.Infrastructure.Managers.Mentor
{
public interface IMentorManager : IManager
{
    Task<IResult<PaginatedList<MentorResponse>>> GetAllAsync(int page, int size);
    Task<IResult<MentorResponse>> GetByIdAsync(int Id);
    Task<IResult<string>> AddAsync(MentorRequest request);
    Task<IResult<string>> EditAsync(MentorRequest request);
    Task<IResult<string>> DeleteAsync(int Id);
    /// <summary>
    /// Registration returns an int in its result, unlike the string that AddAsync returns.
    /// </summary>
    Task<IResult<int>> RegisterAsync(VisitorMentorShipRegisterRequest request);
    Task<IResult<PaginatedList<RegisterMentorResponse>>> GetAllMentorRegistersAsync(int page, int size);
    /// <summary>
    /// A sign-up is found by the pair of user id and mentor id.
    /// </summary>
    Task<IResult<RegisterMentorResponse>> GetMentorRegisterByIdAsync(int userId,int mentorId);
}
}

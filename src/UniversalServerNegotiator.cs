/*
 * Runs ServerRequest objects. Request resets and runs one, and if Run returns true a coroutine
 * waits on its Www, stores the bytes, calls Completed and reports success. Any failure sets Error,
 * and Retry either decrements Tries and requests again after RetryWait seconds or reports
 * CompletionFailed.
 */
using System.Collections;

using UnityEngine;

public class UniversalServerNegotiator : AdvancedMonoBehaviour
{
    public void Request(ServerRequest request)
    {
        request.Reset();
        bool runResult = request.Run();
        if (runResult)
        {
            StartCoroutine(RequestCoroutineMethod(request));
        }
    }

    IEnumerator RequestCoroutineMethod(ServerRequest request)
    {

        yield return request.Www;

        try
        {
            if (request.Www.error != null && request.Www.error != "")
            {
                if (!request.HandleError())
                        throw new System.Exception("Receive error : " + request.Www.error);
            }

            request.SetData(request.Www.bytes);
            request.Completed();
            // State becomes Completed only after Completed() succeeds; an exception there turns it
            // into Error instead.
            request.State = ServerRequestState.Completed;

            CompletionSuccessfull(request);
        }
        catch (System.Exception e)
        {
            request.State = ServerRequestState.Error;
        }

        if (request.State == ServerRequestState.Error)
        {
            Retry(request);
        }
    }


    protected virtual void Retry(ServerRequest request)
    {
        if (request.Tries > 0)
        {
            request.Tries--;
            // For example, with Tries at 1 there is one retry, and the next failure calls
            // CompletionFailed.
            request.Reset();
            StartCoroutine(RetryCoroutineMethod(request));
        }
        else
        {
            CompletionFailed(request);
        }
    }

    IEnumerator RetryCoroutineMethod(ServerRequest request)
    {
        yield return new WaitForSeconds(request.RetryWait);
        Request(request);
    }

    protected virtual void CompletionSuccessfull(ServerRequest request)
    {

    }

    protected virtual void CompletionFailed(ServerRequest request)
    {

    }

}

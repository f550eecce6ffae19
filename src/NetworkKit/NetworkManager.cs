/*
 * Sends HTTP requests through a small pool of WebClient instances and hands each response back to
 * the Unity main loop. A Request overload takes an idle client, wraps the call in a RequestWorker,
 * and SendRequest downloads when there is no payload or uploads the body produced by
 * DataKit.Packer.Packing. Each client's completion handler classifies the outcome in CheckWorker,
 * may run a thread-side result worker at once, and enqueues the worker under _lockObj. The
 * ReqReusltObserver coroutine drains that queue into Event_Result, which either runs a coroutine
 * result worker or goes straight to CommitResult, where the caller's callback and the retry logic
 * run.
 */
namespace NetworkKit
{
    using UnityEngine;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Net;
    using System.Text;

    /// <summary>
    /// BInary Data통신을 담당하기 위한 클래스
    /// 데이터의 Byte Silialize(파싱)은 따로하지 않는다.
    /// </summary>
    public class NetworkManager : MonoSingleton<NetworkManager>
    {
        /// <summary>
        /// Cast to int and assigned to the Timeout of every client built by CreateWebClient, so
        /// each client gets the value 5000.
        /// </summary>
        private const float TimeOutSec = 5000f;
        private const bool UseSocketPool = true;

        //-------------------------------------------------------------

        /// <summary>
        /// WebClient는 Request할 때마다 각각 생성하는 Socket은 기본 2개로 제한되어있으며
        /// 이를 Pool해서 생성된 Socket the TimerWait다. 이를 위해 None-Block방식으로 Wait를 많아라.
        /// Socket개수를 조금 늘려주면 될 것 같다.
        /// </summary>
        private List<NetworkWebClient> _listWebClient = new List<NetworkWebClient>();

        /// <summary>
        /// Handle of the observer coroutine, passed by ref so that OnEnable, OnDisable and
        /// OnDestroy start and stop the same instance.
        /// </summary>
        private IEnumerator _observeFunc;
        /// <summary>
        /// Guards _resultsEvent, which is filled from the WebClient completion handler and emptied
        /// by the observer coroutine; every Enqueue and Dequeue happens inside this lock.
        /// </summary>
        private object _lockObj = new object();
        /// <summary>
        /// Finished workers waiting to be reported on the main loop, in completion order.
        /// </summary>
        private volatile Queue<RequestWorker> _resultsEvent = new Queue<RequestWorker>();
        /// <summary>
        /// One cached wait object reused by every idle pass of the observer, so an empty queue is
        /// checked again every tenth of a second.
        /// </summary>
        private WaitForSeconds _observeInterval = new WaitForSeconds(0.1f);

        //재시도 횟수
        private int ReTryLimit = 3;

        /// <summary>
        /// 소켓통신 시 에러가 발생했을 시 이벤트 발생
        /// 에러가 발생한 Uri와 Exception이 파라미터로 넘어감
        /// </summary>
        public Action<Uri, Exception> ResultException;

        public NetworkManager()
            : base()
        {
        }

        //==========================================================================
        protected override void OnInit(object Argument)
        {
            //SocketPool 개수만큼 Socket생성해둠
            if (Argument is int)
            {
                // The pool is filled only when the init argument is an int; an argument of 3
                // builds three clients up front. Any other argument leaves the list empty, and
                // Get_WebClient then builds a new client for every request.
                for (int ClientCount = (int)Argument, index = 0; index < ClientCount; ++index)
                {
                    _listWebClient.Add(CreateWebClient());
                }
            }
        }

        //==========================================================================
        protected override void OnInitComplete()
        {
        }

        //==========================================================================
        private void OnEnable()
        {
            // The observer runs only while the component is enabled; completions that arrive while
            // it is disabled still go into the queue and are reported once it is enabled again.
            StartCoroutine(ref _observeFunc, ReqReusltObserver());
        }

        //==========================================================================
        private void OnDisable()
        {
            StopCoroutine(ref _observeFunc);
            // This also stops any CO_ResultWork still waiting on a result worker, so the
            // CommitResult at its end does not run for that request.
            StopAllCoroutines();
        }

        //==========================================================================
        protected override void OnDestroy()
        {
            StopCoroutine(ref _observeFunc);

            // Only clients held in the list are cancelled and disposed, and null entries are
            // skipped; clients built on demand by Get_WebClient are never added to this list.
            for (int i = 0; i < _listWebClient.Count; ++i)
            {
                NetworkWebClient WebClient = _listWebClient[i];

                if (WebClient == null)
                {
                    continue;
                }

                WebClient.CancelAsync();
                WebClient.Dispose();
            }

            _listWebClient.Clear();
            base.OnDestroy();
        }

        /// <summary>
        /// 서버 통신용 WebClient 생성
        /// </summary>
        private NetworkWebClient CreateWebClient()
        {
            NetworkWebClient WebClient = new NetworkWebClient();

            WebClient.Encoding = Encoding.UTF8;
            WebClient.Timeout = (int)TimeOutSec;
            // Both completion events go to one handler; the RequestWorker passed as the user token
            // on each call comes back as UserState, which is how the handler finds its request.
            WebClient.DownloadDataCompleted += Event_ReqCompleted;
            WebClient.UploadDataCompleted += Event_ReqCompleted;

            return WebClient;
        }

        /// <summary>
        /// 네트워크 통신 OnCompleted Event
        /// </summary>
        private void Event_ReqCompleted(object sender, AsyncCompletedEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // Completions whose user state is not a RequestWorker are dropped without being
            // queued, so no callback fires for them.
            RequestWorker worker = args.UserState as RequestWorker;

            if (worker == null)
            {
                return;
            }

            // Stored before CheckWorker because CheckWorker reads the cancel and error state from
            // ResEventArgs.
            worker.ResEventArgs = args;

            // Result is copied only when CheckWorker reports success, because reading Result on
            // completed-event args throws when the operation was cancelled or failed.
            if (CheckWorker(worker))
            {
                if (args is DownloadDataCompletedEventArgs)
                {
                    worker.ResData = (args as DownloadDataCompletedEventArgs).Result;
                }
                else if (args is UploadDataCompletedEventArgs)
                {
                    worker.ResData = (args as UploadDataCompletedEventArgs).Result;
                }
            }

            //데이터 결과 작업이 스레드일 경우
            if (worker.ResThWorker != null && worker.ResResult == Result.S_OK)
            {
                //결과 작업 스레드에 넘김
                ResultThreadWork(worker);
            }

            // Any thread result worker has already run by this point, so the observer sees its
            // final ResCode and ResResult; failures are queued too, so their callbacks and retries
            // also run from the main loop.
            lock (_lockObj)
            {
                _resultsEvent.Enqueue(worker);
            }
        }

        private IEnumerator ReqReusltObserver()
        {
            while (true)
            {
                // The count is read outside the lock only to decide whether to wait, while the
                // Dequeue itself is locked. After a result is handled the loop does not yield, so
                // all queued results are reported in the same frame before the next 0.1 second
                // wait.
                if (_resultsEvent.Count < 1)
                {
                    yield return _observeInterval;
                    continue;
                }

                RequestWorker worker;

                lock (_lockObj)
                {
                    worker = _resultsEvent.Dequeue();
                }

                Event_Result(worker);
            }
        }

        /// <summary>
        /// 결과값을 콜백하는 부분
        /// </summary>
        /// <param name="_worker">결과를 받은 작업</param>
        private void Event_Result(RequestWorker _worker)
        {
            if (_worker == null)
            {
                return;
            }

            if (_worker.ResEventArgs == null)
            {
                return;
            }

            // Failed, cancelled or timed-out results skip any result worker and go straight to
            // CommitResult, where the retry check in ResAction reads ResResult.
            if (_worker.ResResult != Result.S_OK)
            {
                CommitResult(_worker);
                return;
            }

            //데이터 결과 처리가 코루틴일 경우
            if (_worker.ResCoWorker != null)
            {
                //결과값 처리 코루틴 실행 후 ResultAction 콜백 실행
                StartCoroutine(CO_ResultWork(_worker));
            }
            else
            {
                //결과 콜백 실행
                CommitResult(_worker);
            }
        }

        /// <summary>
        /// Web Request 결과를 판단하여 성공,실패 및 메세지 할당 (DownLoad/UpLoad Completeds Event에서 호출)
        /// </summary>
        /// <param name="_worker">결과를 받은 작업</param>
        private bool CheckWorker(RequestWorker _worker)
        {
            if (_worker == null)
            {
                return false;
            }

            if (_worker.ResEventArgs == null)
            {
                return false;
            }

            // Cancellation is checked before Error, so a cancelled call reports E_CANCELLED with
            // code -1 and is never retried, because ReTryCheck does not list E_CANCELLED.
            if (_worker.ResEventArgs.Cancelled)
            {
                _worker.ResResult = Result.E_CANCELLED;
                _worker.ResCode = -1;
                return false;
            }

            //_result에 값 할당
            if (_worker.ResEventArgs.Error != null)
            {
                // Any error starts as E_FAIL_EXCEPT and is kept in WorkerError so that
                // CommitResult can report it through ResultException.
                Exception Err = _worker.ResEventArgs.Error;
                _worker.WorkerError = Err;
                _worker.ResResult = Result.E_FAIL_EXCEPT;

                //결과값 재할당
                if (Err is WebException)
                {
                    WebException webErr = Err as WebException;

                    // Only three WebException statuses are refined, and they are exactly the three
                    // ReTryCheck retries; a NameResolutionFailure, for example, stays
                    // E_FAIL_EXCEPT and goes to the caller at once.
                    switch (webErr.Status)
                    {
                        case WebExceptionStatus.Timeout:
                            {
                                _worker.ResResult = Result.E_FAIL_TIMEOUT;
                            }
                            break;

                        case WebExceptionStatus.TrustFailure:
                            {
                                _worker.ResResult = Result.E_FAIL_FAILURE;
                            }
                            break;

                        case WebExceptionStatus.ConnectionClosed:
                            {
                                _worker.ResResult = Result.E_FAIL_CLOSED;
                            }
                            break;
                    }
                }

                _worker.ResCode = -1;
                return false;
            }

            // A call with neither cancellation nor error counts as success with code 0; a
            // coroutine or thread result worker may replace the code later.
            _worker.ResResult = Result.S_OK;
            _worker.ResCode = 0;
            return true;
        }

        /// <summary>
        /// 결과처리하는 부분
        /// </summary>
        /// <param name="_worker">결과를 받은 작업</param>
        private void CommitResult(RequestWorker _worker)
        {
            //워커의 에러가 있을 경우 결과값에 에러 발생 Uri와 에러내용을 넘김
            if (ResultException != null && _worker.WorkerError != null)
            {
                // The transfer error is reported and cleared before ResAction runs, so a retry
                // that fails again reports only its own error instead of repeating this one.
                ResultException(_worker.ReqUri, _worker.WorkerError);
                _worker.WorkerError = null;
            }

            //결과 콜백 실행
            if (_worker.ResAction != null)
            {
                // ResAction is the retry-wrapping lambda built in Request, so this call either
                // starts another attempt with the same worker or passes the result to the caller's
                // callback. If it throws, the error lambda marks the worker E_FAIL with code -1
                // and keeps the exception in ActionError.
                G_Worker.TryWork("WebRequest_ResultWorker", () =>
               {
                   _worker.ResAction(_worker.ResResult, _worker.ResCode);
               }
               , (Error) =>
               {
                   _worker.ActionError = Error;
                   _worker.ResResult = Result.E_FAIL;
                   _worker.ResCode = -1;
               });
            }

            //결과 콜백 중 에러가 있을 경우 에러 발생 Uri와 에러내용을 넘김
            if (ResultException != null && _worker.ActionError != null)
            {
                // Reported after the callback, so an exception thrown by caller code also reaches
                // ResultException together with the request's Uri.
                ResultException(_worker.ReqUri, _worker.ActionError);
                _worker.ActionError = null;
            }
        }

        /// <summary>
        /// 결과값 처리를 코루틴에서 처리해야할 때 사용.
        /// </summary>
        /// <param name="_worker">결과를 받은 작업</param>
        private IEnumerator CO_ResultWork(RequestWorker _worker)
        {
            // The coroutine worker runs only when ICollectionCheck accepts the response data;
            // otherwise CommitResult runs with what CheckWorker set, which on this path is S_OK
            // and code 0.
            if (_worker.ResCoWorker != null && this.ICollectionCheck(_worker.ResData))
            {
                ResultArgment _Result = new ResultArgment();

                //결과값 코루틴 실행
                yield return _worker.ResCoWorker(_worker.ResData, _Result);
                //최종 결과 성공 코드
                _worker.ResResult = Result.S_OK;
                // The code the coroutine writes into the ResultArgment becomes the callback code,
                // while the result is forced to S_OK whatever that code is.
                _worker.ResCode = _Result.ResultCode;
            }

            //결과값 콜백 실행
            CommitResult(_worker);

            yield break;
        }

        /// <summary>
        /// 받은 데이터의 결과 처리를 스레드 처리해야할 때 사용
        /// </summary>
        /// <param name="_worker">결과를 받은 작업</param>
        private void ResultThreadWork(RequestWorker _worker)
        {
            // Called from the completion handler, not from the observer, so the thread result
            // worker runs on whichever thread raised that event, before the worker is queued; it
            // uses the same ICollectionCheck guard as CO_ResultWork.
            if (_worker.ResThWorker != null && this.ICollectionCheck(_worker.ResData))
            {
                //결과값 처리 스레드 실행 및 예외처리
                G_Worker.TryWork("WebRequest_SetWorker", () =>
                {
                    // The worker's return value becomes the callback code; if it throws, the error
                    // lambda sets E_FAIL, code -1 and WorkerError, and E_FAIL is not a retryable
                    // result.
                    _worker.ResCode = _worker.ResThWorker(_worker.ResData);
                    _worker.ResResult = Result.S_OK;
                }
                , (Error) =>
                {
                    _worker.WorkerError = Error;
                    _worker.ResResult = Result.E_FAIL;
                    _worker.ResCode = -1;
                });
            }
        }

        /// <summary>
        /// Socket Pool에서 Web Client를 가져옴
        /// </summary>
        private NetworkWebClient Get_WebClient()
        {
            // Returns the first non-null client whose IsBusy is false, searching in list order.
            if (this.ICollectionCheck(_listWebClient))
            {
                for (int index = 0; index < _listWebClient.Count; ++index)
                {
                    NetworkWebClient WebClient = _listWebClient[index];

                    if (WebClient == null)
                    {
                        continue;
                    }

                    if (!WebClient.IsBusy)
                    {
                        return WebClient;
                    }
                }
            }

            // Used when the pool is empty or every pooled client is busy; the new client is not
            // added to _listWebClient, so later requests never reuse it.
            return CreateWebClient();
        }

        //===========================================================================================
        public void Request(string _uri, object _data, ResultCoroutineWoker _resRes, Action<Result, int> _resAct)
        {
            // new Uri throws UriFormatException when the string is not a valid absolute URI.
            Request(new Uri(_uri), _data, _resRes, _resAct);
        }

        /// <summary>
        /// 서버 통신
        /// 결과값을 비동기 코루틴과 결과 콜백으로 실행
        /// </summary>
        /// <param name="_uri">System.Uri 형태의 서버 주소</param>
        /// <param name="_data">요청 데이터(DataKit.Packer Write)</param>
        /// <param name="_resRes">리스폰스 받은 데이터에 대한 처리를 코루틴에서 처리. ResAction보다 먼저 처리 함수를 실행함</param>
        /// <param name="_resAct">리스폰스 받은 데이터의 처리 결과. ReqResult에서 처리가 끝난 후 실행</param>
        public void Request(Uri _uri, object _data, ResultCoroutineWoker _resRes, Action<Result, int> _resAct)
        {
            // Get_WebClient always returns a client, either an idle pooled one or a newly built
            // one.
            NetworkWebClient WebClient = Get_WebClient();

            if (WebClient == null)
            {
                return;
            }

            // Captured by the ResAction lambda, so this count lasts as long as the request and is
            // shared by all of its attempts.
            int ReTryCount = 0;

            RequestWorker worker = new RequestWorker();
            worker.ReqWebClient = WebClient;
            worker.ReqUri = _uri;
            worker.ResCoWorker = _resRes;
            // CommitResult calls this after each attempt. A retryable result with ReTryCount at 0,
            // 1 or 2 sends again with the same worker. When the count is already 3, the result
            // falls through to _resAct, so one request makes at most four attempts.
            worker.ResAction = (Result _result, int _code) =>
            {
                //재시도  
                if (ReTryCheck(_result))
                {
                    if (ReTryCount++ < ReTryLimit)
                    {
                        // The client went idle when the failure came in, and another request may
                        // have taken it since, so a busy one is swapped for an idle one.
                        if (WebClient.IsBusy)
                        {
                            worker.ReqWebClient = WebClient = Get_WebClient();
                        }

                        if (_data == null)
                        {
                            WebClient.DownloadDataAsync(_uri, worker);
                        }
                        else
                        {
                            // The body is packed again from _data on every retry; the null method
                            // argument leaves WebClient to use its default POST.
                            WebClient.UploadDataAsync(_uri, null, DataKit.Packer.Packing(_data), worker);
                        }

                        return;
                    }
                }

                if (_resAct != null)
                {
                    ReTryCount = 0;
                    _resAct(_result, _code);
                }
            };

            // The first attempt goes through SendRequest, and retries call the client directly
            // from ResAction.
            SendRequest(worker, _data);
        }

        //===========================================================================================
        public void Request(string _uri, object _data, ResultThreadWoker _resRes, Action<Result, int> _resAct)
        {
            Request(new Uri(_uri), _data, _resRes, _resAct);
        }

        /// <summary>
        /// 서버 통신
        /// 결과값을 쓰레드에서 처리하고 _resAct 콜백함
        /// </summary>
        public void Request(Uri _uri, object _data, ResultThreadWoker _resRes, Action<Result, int> _resAct)
        {
            NetworkWebClient WebClient = Get_WebClient();

            if (WebClient == null)
            {
                return;
            }

            int ReTryCount = 0;

            RequestWorker worker = new RequestWorker();
            worker.ReqWebClient = WebClient;
            worker.ReqUri = _uri;
            // Only ResThWorker is set here, so on success Event_ReqCompleted runs the result
            // worker and Event_Result goes straight to CommitResult.
            worker.ResThWorker = _resRes;
            worker.ResAction = (Result _result, int _code) =>
            {
                //재시도  
                if (ReTryCheck(_result))
                {
                    if (ReTryCount++ < ReTryLimit)
                    {
                        if (WebClient.IsBusy)
                        {
                            worker.ReqWebClient = WebClient = Get_WebClient();
                        }

                        if (_data == null)
                        {
                            WebClient.DownloadDataAsync(_uri, worker);
                        }
                        else
                        {
                            WebClient.UploadDataAsync(_uri, null, DataKit.Packer.Packing(_data), worker);
                        }

                        return;
                    }
                }

                if (_resAct != null)
                {
                    ReTryCount = 0;
                    _resAct(_result, _code);
                }
            };

            SendRequest(worker, _data);
        }

        /// <summary>
        /// 결과값을 콜백함
        /// </summary>
        /// <param name="_uri">System.Uri 형태의 서버 주소</param>
        public void Request(string _uri, object _data, Action<Result, int> _resAct = null)
        {
            Request(new Uri(_uri), _data, _resAct);
        }

        //===========================================================================================
        public void Request(Uri _uri, object _data, Action<Result, int> _resAct = null)
        {
            NetworkWebClient WebClient = Get_WebClient();

            if (WebClient == null)
            {
                return;
            }

            int ReTryCount = 0;

            RequestWorker worker = new RequestWorker();
            worker.ReqWebClient = WebClient;
            worker.ReqUri = _uri;
            // There is no result worker, so every outcome goes from Event_Result straight to
            // CommitResult and ResData goes unused; the retry rules match the other overloads.
            worker.ResAction = (Result _result, int _code) =>
                {
                    //재시도  
                    if (ReTryCheck(_result))
                    {
                        if (ReTryCount++ < ReTryLimit)
                        {
                            if (WebClient.IsBusy)
                            {
                                worker.ReqWebClient = WebClient = Get_WebClient();
                            }

                            if (_data == null)
                            {
                                WebClient.DownloadDataAsync(_uri, worker);
                            }
                            else
                            {
                                WebClient.UploadDataAsync(_uri, null, DataKit.Packer.Packing(_data), worker);
                            }

                            return;
                        }
                    }

                    if (_resAct != null)
                    {
                        ReTryCount = 0;
                        _resAct(_result, _code);
                    }
                };

            worker.ReqWebClient = WebClient;
            SendRequest(worker, _data);
        }

        /// <summary>
        /// Lists the results treated as transient: timeout, trust failure and closed connection,
        /// the three statuses CheckWorker maps from WebException. Every other result, including
        /// success and E_CANCELLED, returns false.
        /// </summary>
        private bool ReTryCheck(Result _result)
        {
            switch (_result)
            {
                case Result.E_FAIL_TIMEOUT:
                case Result.E_FAIL_FAILURE:
                case Result.E_FAIL_CLOSED:
                    {
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// 서버에 요청 전송
        /// </summary>
        private void SendRequest(RequestWorker _worker, object _data)
        {
            //서버 통신 Request 방식이 Get이나 Delete일 때
            if (_worker.ReqWebClient == null)
            {
                return;
            }

            // Null data means a download call; any non-null object is packed with
            // DataKit.Packer.Packing and uploaded, with the worker as the user token so the
            // completion handler can find it.
            if (_data == null)
            {
                _worker.ReqWebClient.DownloadDataAsync(_worker.ReqUri, _worker);
            }
            //서버 통신 Request 방식이 Post나 Put일 때
            else
            {
                _worker.ReqWebClient.UploadDataAsync(_worker.ReqUri, null, DataKit.Packer.Packing(_data), _worker);
            }
        }

        /// <summary>
        /// 네트워크 작업용 클래스
        /// </summary>
        public class RequestWorker
        {
            /// <summary>
            /// 요청을 담당하는 WebClient
            /// </summary>
            public NetworkWebClient ReqWebClient;
            public Uri ReqUri;

            //결과 이벤트 실행 시 결과 작업 코루틴에 인자로 넘김
            public ResultCoroutineWoker ResCoWorker;
            /// <summary>
            /// Runs on the completion thread for successful responses, and its return value becomes
            /// ResCode.
            /// </summary>
            public ResultThreadWoker ResThWorker;
            /// <summary>
            /// Request sets this to a retry-wrapping lambda, not directly to the caller's callback.
            /// </summary>
            public Action<Result, int> ResAction;

            /// <summary>
            /// Response body, filled only when CheckWorker reports success.
            /// </summary>
            public byte[] ResData;

            //DownLoad/UpLoad Completed Event에서 받은 arg
            public AsyncCompletedEventArgs ResEventArgs;
            /// <summary>
            /// Overwritten on every attempt by CheckWorker, and later by the result workers or by a
            /// callback that throws.
            /// </summary>
            public Result ResResult;
            /// <summary>
            /// 0 on plain success, -1 on any failure, otherwise the code given by a result worker.
            /// </summary>
            public int ResCode;

            //작업도중 발생한 에러
            public Exception WorkerError;
            //외부 메소드에서 발생한 에러
            public Exception ActionError;
        }
    }
}

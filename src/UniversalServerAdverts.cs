/*
 * Downloads a JSON description and then the PNG images it lists, persisting them only when every
 * part has arrived. A subclass sets m_JsonRequest in DownloadMainJson. FixedUpdate watches that
 * request, calls RequestPngs once with the parsed object, and then waits on the PNG requests. When
 * all of them complete, it writes each image to GetPersistentPath, stores the JSON under
 * m_PrefsKey and calls DownloadedSuccessfull. Any error, including an exception, ends the cycle
 * through Stop, which clears both request fields.
 */
using System.IO;
 
using System.Collections.Generic;
using UnityEngine;

using System;

public class UniversalServerAdverts<T> : UniversalServerNegotiator 
{
    protected JsonRequest<T> m_JsonRequest;

    protected List<PngRequest> m_PngRequests;

    protected string m_PrefsKey;


    public UniversalServerAdverts(string prefsKey)
    {
        m_PrefsKey = prefsKey;
    }


    protected virtual void DownloadMainJson(string version)
    {

    }

    /// <summary>
    /// Returns null when the file is missing, unreadable or not an image, and exceptions are
    /// swallowed. The temporary texture is destroyed when the file is missing or decoding fails.
    /// </summary>
    protected Texture2D LoadPersistentImage(string path)
    {
        Texture2D spr = null;
        try
        {
            Texture2D localTexture = null;
            localTexture = new Texture2D(2, 2, TextureFormat.RGB24, false);

            if (File.Exists(path))
            {
                Byte[] jpgData = File.ReadAllBytes(path);

                if (localTexture.LoadImage(jpgData, true) == false)
                {
                    UnityEngine.Object.Destroy(localTexture);
                    throw new Exception("Cant load image " + path);
                }

                localTexture.filterMode = FilterMode.Bilinear;
                localTexture.wrapMode = TextureWrapMode.Clamp;
                spr = localTexture;
            }
            else
            {
                UnityEngine.Object.Destroy(localTexture);
            }

        }
        catch (Exception e)
        {

        }
        return spr;
    }

    protected void FixedUpdate()
    {
        try
        {
            if (m_JsonRequest != null)
            {
                // With the base Retry, Error remains only after Tries run out, since each retry
                // resets the state to Initial in the same step.
                if (m_JsonRequest.State == ServerRequestState.Error)
                {
                    Debug.Log("Cant download json request so abort update " + this);
                    Stop();
                }
                else if (m_JsonRequest.State == ServerRequestState.Completed)
                {
                    // A null list means RequestPngs has not run yet. A subclass must assign
                    // m_PngRequests there before calling AddPngRequest, which appends to it. The
                    // base version clears m_JsonRequest, so nothing more happens.
                    if (m_PngRequests == null)
                    {
                        Debug.Log("PNGS " + this);
                        T objects = m_JsonRequest.GetObject();
                        RequestPngs(objects);
                    }
                    else
                    {
                        // An empty list counts as completed with no error. Nothing is written to
                        // disk, but the JSON is still stored and DownloadedSuccessfull is called.
                        bool completed = true;
                        bool error = false;
                        foreach (var t in m_PngRequests)
                        {
                            if (t.State != ServerRequestState.Completed)
                                completed = false;

                            if (t.State == ServerRequestState.Error)
                                error = true;
                        }

                        if (error)
                        {
                            Debug.Log("Textures download has errors " + this);
                            Stop();
                        }
                        else if (completed)
                        {
                            Debug.Log("FULL OK " + this);

                            bool saveFilesSuccessfull;
                            try
                            {
                                foreach (var t in m_PngRequests)
                                    SaveFile(GetPersistentPath(), t.GetData(), t.GetName() + ".png");

                                saveFilesSuccessfull = true;
                            }
                            catch (Exception e)
                            {
                                Debug.Log(e.Message);
                                saveFilesSuccessfull = false;
                            }

                            // The JSON is stored only after every PNG file has been written, so a
                            // failed write leaves the previous m_PrefsKey value in place.
                            if (saveFilesSuccessfull)
                            {
                                string json = m_JsonRequest.GetJson();
                                PlayerPrefs.SetString(m_PrefsKey, json);
                                PlayerPrefs.Save();
                                Debug.Log("FINISHED " + this + " " + m_PrefsKey);
                                DownloadedSuccessfull();
                            }

                            Stop();
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            Stop();
        }
    }

    protected void Stop()
    {
        m_JsonRequest = null;
        m_PngRequests = null;
    }

    protected void AddPngRequest(string url, string name)
    {
        var pngRequest = new PngRequest(url, name);
        Request(pngRequest);
        m_PngRequests.Add(pngRequest);
    }

    protected virtual void RequestPngs(T objects)
    {
        Debug.Log("Json no requests for pngs" + this);
        m_JsonRequest = null;
    }

    protected virtual void DownloadedSuccessfull()
    {
        
    }

    protected virtual void SaveFile(string path, byte[] bytes, string name)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        // The name is appended without a separator, so GetPersistentPath must end with one. For
        // example, "dir/" + "logo.png".
        File.WriteAllBytes(path + name, bytes);
    }

    protected virtual string GetPersistentPath()
    {
        return "";
    }

}

/*
 * Keeps a list of open camera objects, built by enumerating each supported interface in turn, and
 * answers lookups by serial number or model ID by searching that list. The constructor fills the
 * list at once. Each refresh calls disconnect on every camera and removes it before enumerating
 * again, so CamObject references taken earlier from findCamera may no longer have an open handle
 * after a later refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace AVIacquisition
{
    class CamManager
    {
        private List<CamObject> cameras = new List<CamObject>();

        /// <summary>
        /// Interfaces are enumerated in this order, so USB cameras appear in the list before GigE
        /// ones.
        /// </summary>
        static private Lumenera.USB.dll.LucamExternalInterface[] supportedInterfaces = {
                                                                                 Lumenera.USB.dll.LucamExternalInterface.USB,
                                                                                 Lumenera.USB.dll.LucamExternalInterface.GigEyeTM
                                                                                 };

        public CamManager()
        {
            RefreshCameraList();
        }

        ~CamManager()
        {}

        public int count
        {
            get { return cameras.Count; }
        }

        /// <summary>
        /// A camera matches only if both model ID and serial match; the search stops at the first
        /// match and returns false for an empty list.
        /// </summary>
        public bool isCamInList(int modelId, string sn)
        {
            bool retVal = false;
            foreach (CamObject cam in cameras)
            {
                int id = 0;
                cam.getModelID(ref id);
                if ((id == modelId)&&(sn==cam.getSerialNumber()))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        public bool isCamInList(string sn)
        {
            foreach (CamObject cam in cameras)
            {
                if (sn == cam.getSerialNumber())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Linear search by serial string that returns the first match, or null when nothing
        /// matches, so callers must check for null.
        /// </summary>
        public CamObject findCamera(string sn)
        {
            for (int i = 0; i < cameras.Count; i++)
            {
                if (cameras[i].getSerialNumber()==sn)
                {
                    return cameras[i];
                }
            }
            return null;
        }

       public void RefreshCameraList()
        {
            //clear the list
            while (cameras.Count > 0)
            {
                // Disconnecting before removal closes each handle now instead of leaving it to the
                // CamObject finalizer.
                cameras[0].disconnect();
                cameras.Remove(cameras[0]);
            }

            try
            {
                // Each pass selects one interface, then counts and opens cameras right after that
                // selection, so the count and indexes belong to the interface just selected.
                for (int i = 0; i < supportedInterfaces.Length; i++)
                {
                    //locate the hardware that you want enumerated.  You can do this by setting the value of the LucamExternInterface enum.
                    Lumenera.USB.api.SelectExternInterface(supportedInterfaces[i]);

                    //how many camera are there on this interface?
                    int num = Lumenera.USB.api.NumCameras();

                    //retrieve the camera ifno and serial numbers, creating camera objects
                    if (num > 0)
                    {           
                        for (int j = 0; j < num; j++)
                        {
                            // A camera whose constructor throws is skipped and the loop moves on
                            // to the next index; its message is read but not shown.
                            try
                            {
                                //index starts at 1 so we have to increment the index.
                                CamObject newCam = new CamObject(j+1, supportedInterfaces[i]);
                                cameras.Add(newCam);              
                            }
                            catch (Lumenera.USB.LucamException le)
                            {
                                string messageBoxText = le.Message;
                            }
                            catch (System.Exception e)
                            {
                                string messageBoxText = e.Message;
                            }
                        }
                    }
                }
            }
            catch (Lumenera.USB.LucamException ex)
            {
                // Errors from selecting an interface or counting cameras end the refresh and are
                // rethrown with the same error code and message; cameras already added stay in the
                // list.
                throw new Lumenera.USB.LucamException(ex.lucamError, ex.Message);
            }
        }

        

        /// <summary>
        /// Names come in list order as hex model ID, " - ", then serial; model ID 26 with serial
        /// 12345 gives "0x1A - 12345".
        /// </summary>
        public string[] getCameraList()
        {
            List<string> names = new List<string>();
            foreach(CamObject cam in cameras)
            {       
                names.Add(cam.getFullName());           
            }

            return names.ToArray();
        }
    }
}

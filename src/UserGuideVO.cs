/*
 * Parses guide XML into StepDataDic entries keyed by step id. Each entry holds a start condition
 * and an ordered list of UserGuideStepData. Data supplies the text and Config parses it once under
 * LocalConfiged. GetAllSteps and GetTotalStepCount parse on demand, while GetTargetStep and
 * GetIndexData read mLocalDic directly and need Config to have run first. Sub-steps keep document
 * order, and GetIndexData finds one by its stepindex value rather than its list position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/**
 * Description: 用户指引数据解析VO
 */
public class UserGuideVO : BaseConfigVO
{
    private string mData;
	public string XmlName = "userguide_conf";
    private string mDebugPath = "force/config/userguide_conf";
    private Dictionary<int, StepDataDic> mLocalDic;
    /// <summary>
    /// In debug mode the assigned value is ignored and the TextAsset at mDebugPath is read instead.
    /// </summary>
    public string Data
    {
        set
        {
            if (IResManager.ResDebug)
            {
                TextAsset text = Resources.Load(mDebugPath, typeof(TextAsset)) as TextAsset;
                mData = text.text;
            }
            else
            {
                this.mData = value;
            }
        }
    }
    public override void Config()
    {
        if (LocalConfiged == false)
        {
            mLocalDic = new Dictionary<int, StepDataDic>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(mData);
            XmlNodeList nodeList = doc.SelectNodes("config/step");
            foreach (XmlNode node in nodeList)
            {
                int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                StepDataDic data = new StepDataDic();
                data.id = id;
                data.mUserSteps = new List<UserGuideStepData>();

                string condition = node.Attributes.GetNamedItem("condition").Value;
                // condition has the form type-param. Type 0 needs no parameter, so "0" alone is
                // enough, while "2-15" gives type 2 with parme kept as the string "15". A non-zero
                // type without a '-' makes array[1] throw.
                string[] array = condition.Split('-');
                UserGuideCondition gCondition = new UserGuideCondition();
                gCondition.type = int.Parse(array[0]);

                if (gCondition.type == 0)
                {
                    gCondition.parme = string.Empty;
                }
                else
                {
                    gCondition.parme = array[1];
                }

                data.condition = gCondition;

                XmlNodeList cList = node.ChildNodes;
                foreach (XmlNode cNode in cList)
                {
                    UserGuideStepData stepData = new UserGuideStepData();
                    int index = int.Parse(cNode.Attributes.GetNamedItem("stepindex").Value);
                    stepData.index = index;
                    string arrow = cNode.Attributes.GetNamedItem("arrowrotation").Value;
                    // Each vector attribute is three comma-separated integers, so "0,0,90" gives
                    // (0, 0, 90). A decimal makes int.Parse throw, and any parts past the third
                    // are ignored.
                    string[] tempArr = arrow.Split(',');
                    Vector3 arrowVector = new Vector3(int.Parse(tempArr[0]), int.Parse(tempArr[1]), int.Parse(tempArr[2]));
                    stepData.arrowRotation = arrowVector;

                    string arrowpos = cNode.Attributes.GetNamedItem("arrowpos").Value;
                    string[] tempArr2 = arrowpos.Split(',');
                    Vector3 arrowposVector = new Vector3(int.Parse(tempArr2[0]), int.Parse(tempArr2[1]), int.Parse(tempArr2[2]));
                    stepData.arrowPos = arrowposVector;

                    string textpos = cNode.Attributes.GetNamedItem("textpos").Value;
                    string[] tempArr3 = textpos.Split(',');
                    Vector3 textposVector = new Vector3(int.Parse(tempArr3[0]), int.Parse(tempArr3[1]), int.Parse(tempArr3[2]));
                    stepData.textPos = textposVector;

                    string triggertype = cNode.Attributes.GetNamedItem("triggertype").Value;
                    stepData.triggertype = triggertype;

                    // The attribute is read as clickOffset with a capital O, and XML attribute
                    // names are case-sensitive.
                    string clickoffSet = cNode.Attributes.GetNamedItem("clickOffset").Value;
                    string[] tempArr4 = clickoffSet.Split(',');
                    Vector3 clickoffVector = new Vector3(int.Parse(tempArr4[0]), int.Parse(tempArr4[1]), int.Parse(tempArr4[2]));
                    stepData.clickOffset = clickoffVector;

                    string texttype = cNode.Attributes.GetNamedItem("texttype").Value;
                    stepData.texttype = texttype;
                    string text = cNode.Attributes.GetNamedItem("text").Value;
                    stepData.text = text;
                    string clickAnchor = cNode.Attributes.GetNamedItem("anchors").Value;
                    stepData.clickAnchor = clickAnchor;
                    string clickPath = cNode.Attributes.GetNamedItem("clickpath").Value;
                    stepData.clickPath = clickPath;
                    string lightPath = cNode.Attributes.GetNamedItem("lightPath").Value;
                    stepData.lightPath = lightPath;
                    // Both delays parse as floats with the invariant culture, so "0.5" reads the
                    // same under any locale.
                    float clickDelay = float.Parse(cNode.Attributes.GetNamedItem("clickdaley").Value, CultureInfo.InvariantCulture);
                    stepData.clickDelay = clickDelay;
                    float delay = float.Parse(cNode.Attributes.GetNamedItem("delay").Value, CultureInfo.InvariantCulture);
                    stepData.delay = delay;
                    string picpath = cNode.Attributes.GetNamedItem("picpath").Value;
                    stepData.picpath = picpath;

                    int sendOver = int.Parse(cNode.Attributes.GetNamedItem("sendover").Value);
                    int findNext = int.Parse(cNode.Attributes.GetNamedItem("findNext").Value);
                    int indexadd = int.Parse(cNode.Attributes.GetNamedItem("indexadd").Value);

                    // Only the value 1 counts as true; 0, 2 or any other number gives false.
                    // indexadd stays a plain integer.
                    stepData.sendOver = sendOver == 1 ? true : false;
                    stepData.findNext = findNext == 1 ? true : false;
                    stepData.indexadd = indexadd;

                    CarbonReward reward = new CarbonReward();

                    // An empty reward sets type to -1 and leaves id and num unset. Otherwise it
                    // must be type-id-num, so "1-1001-5" gives type 1, id 1001 and num 5.
                    string reString = cNode.Attributes.GetNamedItem("reward").Value;
                    if (reString == string.Empty)
                    {
                        reward.type = -1;
                    }
                    else
                    {
                        array = reString.Split('-');
                        reward.type = int.Parse(array[0]);
                        reward.id = int.Parse(array[1]);
                        reward.num = int.Parse(array[2]);
                    }

                    stepData.reward = reward;

                    data.mUserSteps.Add(stepData);
                }
                // A repeated step id throws from Add.
                mLocalDic.Add(id, data);
            }
            LocalConfiged = true;
        }
    }

    /// <summary>
    /// Returns null for an unknown step id.
    /// </summary>
    public StepDataDic GetTargetStep(int index)
    {
        if (mLocalDic.ContainsKey(index))
        {
            return mLocalDic[index];
        }
        return null;
    }

    /// <summary>
    /// Returns null when either the step id or the stepindex is absent. If stepindex values repeat,
    /// the first one in document order wins.
    /// </summary>
    public UserGuideStepData GetIndexData(int step, int index)
    {
        List<UserGuideStepData> list = null;
        if (mLocalDic.ContainsKey(step))
        {
            list = mLocalDic[step].mUserSteps;
        }
        else
        {
            return null;
        }
        for (int j = 0; j < list.Count; j++)
        {
            if (list[j].index == index)
            {
                return list[j];
            }
        }
        return null;
    }


    /// <summary>
    /// Parses on demand and returns the internal dictionary, not a copy.
    /// </summary>
    public Dictionary<int, StepDataDic> GetAllSteps()
    {
        if (LocalConfiged == false)
        {
            Config();
        }
        return mLocalDic;
    }

    public int GetTotalStepCount()
    {
        if (LocalConfiged == false)
        {
            Config();
        }
        return mLocalDic.Count;
    }

}
/// <summary>
/// Holds one guide step: id matches its key in mLocalDic, mUserSteps keeps sub-steps in document
/// order, and condition holds the parsed type and parameter.
/// </summary>
public class StepDataDic
{
    public int id;
    public List<UserGuideStepData> mUserSteps;
    public UserGuideCondition condition;
}

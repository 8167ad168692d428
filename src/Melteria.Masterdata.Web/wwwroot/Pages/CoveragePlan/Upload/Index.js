// Shows the chosen file's name; the form posts the sheet.
masterData.showFileName();
